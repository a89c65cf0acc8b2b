// Stand-in for the MATLAB Runtime's component runtime (MathWorks.MATLAB.NET.Utility.MWMCR). The
// compiled CTF archive that holds getFreWave, locating and typicalFreInter cannot be had, so this
// runtime evaluates those three functions itself (CorrelatorFunctions.cs). There are no figures.
using System;
using System.IO;
using MathWorks.MATLAB.NET.Arrays;

namespace MathWorks.MATLAB.NET.Utility
{
    public class MWMCR
    {
        public static bool MCRAppInitialized
        {
            get { return true; }
        }

        public MWMCR(string componentId, string componentPath, Stream embeddedCtfStream, bool isLibrary)
        {
        }

        public MWArray EvaluateFunction(string functionName, params MWArray[] argsIn)
        {
            return EvaluateFunction(1, functionName, argsIn)[0];
        }

        public MWArray[] EvaluateFunction(int numArgsOut, string functionName, params MWArray[] argsIn)
        {
            MWArray[] argsOut = null;
            EvaluateFunction(functionName, numArgsOut, ref argsOut, argsIn);
            return argsOut;
        }

        public void EvaluateFunction(string functionName, int numArgsOut, ref MWArray[] argsOut, MWArray[] argsIn)
        {
            double[][] outputs = CorrelatorFunctions.Evaluate(functionName, Array.ConvertAll(argsIn, a => ((MWNumericArray)a).ToVector()));
            if (numArgsOut > outputs.Length)
            {
                throw new ArgumentException(functionName + " gives only " + outputs.Length + " outputs");
            }
            argsOut = new MWArray[numArgsOut];
            for (int i = 0; i < numArgsOut; i++)
            {
                argsOut[i] = new MWNumericArray(outputs[i]);
            }
        }

        public void WaitForFiguresToDie()
        {
        }
    }
}
