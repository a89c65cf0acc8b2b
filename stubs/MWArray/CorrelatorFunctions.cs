// Part of the MATLAB Runtime stand-in (see MWMCR.cs). The compiled CTF archive of CorrelatorSingle,
// which holds getFreWave, locating and typicalFreInter, cannot be had, so this file evaluates those
// three functions itself from their inputs, with MathNet.Numerics' FFT.
// Scalars come and go as 1-element vectors; blocks are taken about their mean.
using System;
using System.Linq;
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace MathWorks.MATLAB.NET.Utility
{
    internal static class CorrelatorFunctions
    {
        /// <summary>
        /// getFreWave(vecA, vecB, fs) -> fx (Hz), freA, freB.
        /// typicalFreInter(vecA, vecB, fs, freLow, freHigh, dis, velo) -> corrCoeffVecAbs, disVec,
        ///   timeDiff, disA, disB, SNR, with [freLow, freHigh] left out of the correlation.
        /// locating(vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn,
        ///   maxFreLowIn, maxFreHighIn) -> the same six, then freLow, freHigh of the band used.
        /// </summary>
        public static double[][] Evaluate(string functionName, double[][] argsIn)
        {
            switch (functionName)
            {
                case "getFreWave":
                    CheckCount(functionName, argsIn, 3);
                    return GetFreWave(argsIn[0], argsIn[1], argsIn[2][0]);
                case "typicalFreInter":
                    CheckCount(functionName, argsIn, 7);
                    double cutLow = argsIn[3][0], cutHigh = argsIn[4][0];
                    Complex[] fa, fb;
                    Spectra(argsIn[0], argsIn[1], out fa, out fb);
                    return Correlate(fa, fb, argsIn[2][0], argsIn[5][0], argsIn[6][0], f => f < cutLow || f > cutHigh);
                case "locating":
                    CheckCount(functionName, argsIn, 12);
                    return Locating(argsIn[1], argsIn[0], argsIn[2][0], argsIn[3][0], argsIn[4][0], argsIn[10][0], argsIn[11][0]);
                default:
                    throw new ArgumentException("Undefined function '" + functionName + "'");
            }
        }

        private static void CheckCount(string functionName, double[][] argsIn, int count)
        {
            if (argsIn.Length != count)
            {
                throw new ArgumentException(functionName + " takes " + count + " inputs, not " + argsIn.Length);
            }
        }

        /// <summary>
        /// Single-sided amplitude spectra of both blocks over fx = 0 .. fs/2.
        /// </summary>
        private static double[][] GetFreWave(double[] a, double[] b, double fs)
        {
            int n = Math.Min(a.Length, b.Length);
            Complex[] fa = Spectrum(a, n, n), fb = Spectrum(b, n, n);
            double[] fx = new double[n / 2 + 1], freA = new double[fx.Length], freB = new double[fx.Length];
            for (int i = 0; i < fx.Length; i++)
            {
                double scale = (i == 0 || 2 * i == n) ? 1.0 / n : 2.0 / n;
                fx[i] = i * fs / n;
                freA[i] = fa[i].Magnitude * scale;
                freB[i] = fb[i].Magnitude * scale;
            }
            return new[] { fx, freA, freB };
        }

        /// <summary>
        /// Tries every band [f, f+400] Hz, f = 100, 200, ... up to fs/2, and the input band when it
        /// is set; keeps the one with the best SNR and returns its band after the six results.
        /// </summary>
        private static double[][] Locating(double[] a, double[] b, double fs, double dis, double velo, double lowIn, double highIn)
        {
            Complex[] fa, fb;
            Spectra(a, b, out fa, out fb);
            double[][] best = null;
            double bestLow = 0, bestHigh = 0;
            Action<double, double> tryBand = (low, high) =>
            {
                double[][] result = Correlate(fa, fb, fs, dis, velo, f => f >= low && f <= high);
                if (best == null || result[5][0] > best[5][0])
                {
                    best = result;
                    bestLow = low;
                    bestHigh = high;
                }
            };
            if (lowIn >= 0 && highIn >= 0)
            {
                tryBand(lowIn, highIn);
            }
            for (double low = 100; low + 400 <= fs / 2; low += 100)
            {
                tryBand(low, low + 400);
            }
            return best.Concat(new[] { new[] { bestLow }, new[] { bestHigh } }).ToArray();
        }

        /// <summary>
        /// Both blocks cut to the shorter length and zero-padded to twice it, so the correlation
        /// through the FFT does not wrap around.
        /// </summary>
        private static void Spectra(double[] a, double[] b, out Complex[] fa, out Complex[] fb)
        {
            int n = Math.Min(a.Length, b.Length);
            fa = Spectrum(a, n, 2 * n);
            fb = Spectrum(b, n, 2 * n);
        }

        private static Complex[] Spectrum(double[] x, int n, int nfft)
        {
            double mean = x.Take(n).Average();
            Complex[] spectrum = new Complex[nfft];
            for (int i = 0; i < n; i++)
            {
                spectrum[i] = x[i] - mean;
            }
            Fourier.Forward(spectrum, FourierOptions.Matlab);
            return spectrum;
        }

        /// <summary>
        /// Cross-correlation of A and B kept to the frequencies inBand accepts, normalised by the
        /// band energies of both, over the lags +-min(n-1, dis/velo*fs). The lag runs from +maxLag
        /// down to -maxLag, so disVec (the leak's distance from A for each lag) ascends. A positive
        /// lag (timeDiff > 0) means B hears the sound later than A.
        /// </summary>
        private static double[][] Correlate(Complex[] fa, Complex[] fb, double fs, double dis, double velo, Func<double, bool> inBand)
        {
            int nfft = fa.Length;
            Complex[] cross = new Complex[nfft];
            double energyA = 0, energyB = 0;
            for (int i = 0; i < nfft; i++)
            {
                if (inBand(Math.Min(i, nfft - i) * fs / nfft))
                {
                    cross[i] = Complex.Conjugate(fa[i]) * fb[i];
                    energyA += fa[i].Magnitude * fa[i].Magnitude;
                    energyB += fb[i].Magnitude * fb[i].Magnitude;
                }
            }
            Fourier.Inverse(cross, FourierOptions.Matlab);
            double norm = Math.Sqrt(energyA * energyB) / nfft;

            int maxLag = (int)Math.Min(nfft / 2 - 1, Math.Round(dis / velo * fs));
            double[] corrCoeffVecAbs = new double[2 * maxLag + 1], disVec = new double[2 * maxLag + 1];
            int peak = 0;
            for (int j = 0; j < corrCoeffVecAbs.Length; j++)
            {
                int lag = maxLag - j;
                corrCoeffVecAbs[j] = Math.Abs(cross[(lag + nfft) % nfft].Real) / norm;
                disVec[j] = (dis - velo * lag / fs) / 2;
                if (corrCoeffVecAbs[j] > corrCoeffVecAbs[peak])
                {
                    peak = j;
                }
            }
            double timeDiff = (maxLag - peak) / fs;
            double disA = (dis - velo * timeDiff) / 2;
            double snr = corrCoeffVecAbs[peak] / corrCoeffVecAbs.Average();
            return new[] { corrCoeffVecAbs, disVec, new[] { timeDiff }, new[] { disA }, new[] { dis - disA }, new[] { snr } };
        }
    }
}
