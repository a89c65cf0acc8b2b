// Stand-in for the MATLAB Runtime's .NET array API (MathWorks.MATLAB.NET.Arrays, MWArray.dll),
// which cannot be had here. Only the members that Correlator.cs, ClassCalculate and the example
// call: numeric arrays of doubles, built from a vector or a scalar and read back as either.
using System;

namespace MathWorks.MATLAB.NET.Arrays
{
    /// <summary>
    /// Base of every array handed to or returned by the runtime.
    /// </summary>
    public abstract class MWArray : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A real double vector; a scalar is a vector of one element.
    /// </summary>
    public class MWNumericArray : MWArray
    {
        private readonly double[] values;

        public MWNumericArray(double[] vector)
        {
            values = (double[])vector.Clone();
        }

        public MWNumericArray(double scalar)
        {
            values = new[] { scalar };
        }

        public static implicit operator MWNumericArray(double scalar)
        {
            return new MWNumericArray(scalar);
        }

        public static implicit operator MWNumericArray(double[] vector)
        {
            return new MWNumericArray(vector);
        }

        public double[] ToVector()
        {
            return (double[])values.Clone();
        }

        public double ToScalarDouble()
        {
            return values[0];
        }
    }
}
