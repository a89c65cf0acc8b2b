// Example for CorrelatorSingle: sensor B hears the same noise as sensor A 0.1 s later, on a 300 m
// pipe with a sound speed of 1200 m/s, so the leak is 90 m from A and 210 m from B.
using System;
using System.Linq;
using CorrelatorSingle;
using MathWorks.MATLAB.NET.Arrays;

class Program
{
    static void Main()
    {
        const double fs = 7500, dis = 300, velo = 1200, delay = 0.1;
        // 0.1 s at 7500 Hz gives shift = 750 samples, and length 3750 is 0.5 s.
        const int length = 3750, shift = (int)(delay * fs);
        Random random = new Random(1);
        double[] source = Enumerable.Range(0, length + shift).Select(i => random.NextDouble() - 0.5).ToArray();
        // vecB[i + 750] and vecA[i] both come from source[i + 750], so B hears each sample 750
        // samples, or 0.1 s, after A.
        double[] vecA = source.Skip(shift).ToArray();
        // Extra noise of at most ±0.05 keeps B from being an exact copy of A.
        double[] vecB = source.Take(length).Select(x => x + 0.1 * (random.NextDouble() - 0.5)).ToArray();
        // -1 matches what ClassCalculate.execute passes for the diameters, and for the previous
        // SNR and band on its first call.
        MWNumericArray a = vecA, b = vecB, f = fs, d = dis, v = velo, unset = -1, material = 0, currNum = 1;

        Correlator correlator = new Correlator();
        Console.WriteLine("pipe {0} m, sound speed {1} m/s, B hears the sound {2} s after A", dis, velo, delay);

        // B goes before A, as in ClassCalculate. The 120 m path difference (1200 × 0.1) gives (300
        // − 120) / 2 = 90 m from A.
        MWArray[] result = correlator.locating(8, b, a, f, d, v, material, unset, unset, currNum, unset, unset, unset);
        Print("locating", result);
        Console.WriteLine("  band used: {0}-{1}Hz", Scalar(result[6]), Scalar(result[7]));

        Print("typicalFreInter, 1000-1500Hz left out", correlator.typicalFreInter(6, a, b, f, new MWNumericArray(1000), new MWNumericArray(1500), d, v));

        MWArray[] spectra = correlator.getFreWave(3, a, b, f);
        double[] fx = ((MWNumericArray)spectra[0]).ToVector(), freA = ((MWNumericArray)spectra[1]).ToVector();
        Console.WriteLine("getFreWave: {0} points, fx {1}..{2} Hz, freA max {3:F4}", fx.Length, fx[0], fx[fx.Length - 1], freA.Max());
        correlator.Dispose();
    }

    static void Print(string name, MWArray[] result)
    {
        double[] coeff = ((MWNumericArray)result[0]).ToVector(), disVec = ((MWNumericArray)result[1]).ToVector();
        // IndexOf takes the first maximum, and disVec is read at the same index, so both vectors
        // must be equally long.
        int peak = Array.IndexOf(coeff, coeff.Max());
        Console.WriteLine("{0}: {1} lags, disVec {2}..{3} m, peak {4:F3} at {5:F2} m", name, coeff.Length, disVec[0], disVec[disVec.Length - 1], coeff[peak], disVec[peak]);
        Console.WriteLine("  timeDiff {0:F4} s, leak {1:F2} m from A, {2:F2} m from B, SNR {3:F1}", Scalar(result[2]), Scalar(result[3]), Scalar(result[4]), Scalar(result[5]));
    }

    static double Scalar(MWArray value)
    {
        return ((MWNumericArray)value).ToScalarDouble();
    }
}
