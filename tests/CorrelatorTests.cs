using System;
using System.Linq;
using MathWorks.MATLAB.NET.Arrays;
using Xunit;

namespace CorrelatorSingle.Tests
{
    /// <summary>
    /// The functions of CorrelatorSingle, run through Correlator (locating is tested through
    /// ClassCalculate, which calls it as the program does). Sensor B hears the noise
    /// 0.1 s after A on a 300 m pipe at 1200 m/s: the leak is 90 m from A and 210 m from B.
    /// extra(i) is added to both sensors at the same moment.
    /// </summary>
    public class CorrelatorTests
    {
        private const double Fs = 7500, Dis = 300, Velo = 1200;
        private static readonly MWNumericArray fs = Fs, dis = Dis, velo = Velo, unset = -1;

        private static void Signals(Func<int, double> extra, out MWNumericArray a, out MWNumericArray b)
        {
            const int length = 3750, shift = 750;
            Random random = new Random(7);
            double[] source = Enumerable.Range(0, length + shift).Select(i => random.NextDouble() - 0.5).ToArray();
            a = source.Skip(shift).Select((x, i) => x + extra(i)).ToArray();
            b = source.Take(length).Select((x, i) => x + 0.1 * (random.NextDouble() - 0.5) + extra(i)).ToArray();
        }

        private static double[] Vector(MWArray value)
        {
            return ((MWNumericArray)value).ToVector();
        }

        private static void AssertLeakAt90(MWArray[] result)
        {
            Assert.Equal(0.1, Vector(result[2])[0], 3);
            Assert.Equal(90, Vector(result[3])[0], 0);
            Assert.Equal(210, Vector(result[4])[0], 0);
            double[] coeff = Vector(result[0]), disVec = Vector(result[1]);
            Assert.Equal(coeff.Length, disVec.Length);
            Assert.Equal(new[] { 0.0, Dis }, new[] { disVec.First(), disVec.Last() });
            Assert.Equal(90, disVec[Array.IndexOf(coeff, coeff.Max())], 0);
            Assert.True(Vector(result[5])[0] > 5);
        }

        [Fact]
        public void TypicalFreInterFindsTheLeakPastALoudToneItLeavesOut()
        {
            // A loud 1000 Hz tone heard by both sensors at once hides the leak unless it is left out.
            MWNumericArray a, b;
            Signals(i => 3 * Math.Sin(2 * Math.PI * 1000 * i / Fs), out a, out b);
            MWArray[] kept = new Correlator().typicalFreInter(6, a, b, fs, unset, unset, dis, velo);
            Assert.Equal(150, Vector(kept[3])[0], 0);

            MWArray[] result = new Correlator().typicalFreInter(6, a, b, fs, new MWNumericArray(900), new MWNumericArray(1100), dis, velo);

            AssertLeakAt90(result);
        }

        [Fact]
        public void GetFreWavePeaksAtAnInjectedTone()
        {
            MWNumericArray a, b;
            Signals(i => Math.Sin(2 * Math.PI * 1250 * i / Fs), out a, out b);
            MWArray[] result = new Correlator().getFreWave(3, a, b, fs);

            double[] fx = Vector(result[0]), freA = Vector(result[1]);
            Assert.Equal(Fs / 2, fx.Last());
            Assert.Equal(1250, fx[Array.IndexOf(freA, freA.Max())]);
            Assert.Equal(1, freA.Max(), 1);
        }

        [Fact]
        public void MissingInputsAreRefused()
        {
            MWNumericArray a, b;
            Signals(i => 0, out a, out b);
            Assert.Throws<ArgumentException>(() => new Correlator().locating(8, b, a, fs, dis, velo));
        }
    }
}
