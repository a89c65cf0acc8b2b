// Part of the MATLAB Runtime stand-in: evaluates the three functions of the CorrelatorSingle
// archive from their inputs. See GAPS.md section C.
using System;

namespace MathWorks.MATLAB.NET.Utility
{
    internal static class CorrelatorFunctions
    {
        public static double[][] Evaluate(string functionName, double[][] argsIn)
        {
            throw new NotImplementedException(functionName);
        }
    }
}
