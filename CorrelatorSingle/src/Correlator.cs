/*
 * Wraps a MATLAB runtime so .NET callers can invoke three functions, getFreWave, locating and
 * typicalFreInter, by name with MWArray arguments. A static constructor runs once per AppDomain.
 * It locates the deployable archive beside the executing assembly or among its embedded manifest
 * resources, then builds one MWMCR that every instance shares. If that setup fails, the failure is
 * kept in a static field and rethrown by the public constructor, so no instance can be created
 * without a runtime. Every public method is a thin overload that forwards its arguments, in the
 * order given, to mcr.EvaluateFunction. The overloads differ only in how many inputs they pass and
 * whether they return one output, an array of a requested number of outputs, or fill a
 * caller-supplied output array.
 */
namespace CorrelatorSingle {
    /// <summary>
    /// Instances hold no per-call state beyond the disposed flag. All work goes through the static
    /// mcr, so every instance talks to the same runtime.
    /// </summary>
    public class Correlator : System.IDisposable {
        /// <summary>
        /// Shared runtime built once by the static constructor. It stays null when the runtime
        /// application was not initialized or when setup threw; in either case ex_ is set instead.
        /// </summary>
        private static MathWorks.MATLAB.NET.Utility.MWMCR mcr;
        /// <summary>
        /// Setup failure, if any; null means mcr was built. The same exception object is rethrown
        /// on every constructor call, so its stack trace reflects the most recent throw.
        /// </summary>
        private static System.Exception ex_;
        /// <summary>
        /// Set by the first Dispose call; nothing else in the class reads it.
        /// </summary>
        private bool disposed;
        static Correlator() {
            // The runtime application must already be initialized for the whole process. When it
            // is not, no archive lookup is attempted and the else branch records an
            // ApplicationException instead.
            if (MathWorks.MATLAB.NET.Utility.MWMCR.MCRAppInitialized) {
                try {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    string ctfFilePath = assembly.Location;
                    // Finds the last backslash so the file name can be cut off. If the location
                    // contains no backslash, LastIndexOf returns -1, Remove throws, and the catch
                    // below turns that into ex_.
                    int lastDelimeterIndex = ctfFilePath.LastIndexOf("\\");
                    // Removes everything from the last backslash to the end, leaving the
                    // assembly's folder. For example, X\bin\lib.dll has its last backslash at
                    // index 5, so Remove(5, 8) leaves X\bin.
                    ctfFilePath = ctfFilePath.Remove(lastDelimeterIndex, (ctfFilePath.Length - lastDelimeterIndex));
                    // Name used to pick the archive out of the manifest resource names. Matching
                    // below is by substring, not equality.
                    string ctfFileName = "CorrelatorSingle.ctf";
                    System.IO.Stream embeddedCtfStream = null;
                    // Manifest resource names can carry a prefix before the archive name. Using
                    // Contains lets such a name still match.
                    string[] resourceStrings = assembly.GetManifestResourceNames();
                    foreach (string name in resourceStrings) {
                        // The first resource whose name contains the archive name is used, and the
                        // loop stops there. Any later matches are ignored.
                        if (name.Contains(ctfFileName)) {
                            // The stream is opened here and passed to MWMCR without being closed
                            // in this method.
                            embeddedCtfStream = assembly.GetManifestResourceStream(name);
                            break;
                        }
                    }
                    // When no resource matched, embeddedCtfStream is still null and only the
                    // folder path points the runtime at the archive. Any exception thrown during
                    // construction is caught below, and mcr then stays null.
                    mcr = new MathWorks.MATLAB.NET.Utility.MWMCR("", ctfFilePath, embeddedCtfStream, true);
                }
                catch (System.Exception ex) {
                    // Wraps whatever the lookup or runtime construction threw, keeping it as the
                    // inner exception so the cause is not lost.
                    ex_ = new System.Exception("MWArray assembly failed to be initialized", ex);
                }
            }
            else {
                // This path keeps no inner exception, because nothing was attempted.
                ex_ = new System.ApplicationException("MWArray assembly could not be initialized");
            }
        }
        
        /// <summary>
        /// Construction is the only gate in the class. Throwing here stops callers from reaching
        /// the forwarding methods, which would otherwise dereference a null mcr.
        /// </summary>
        public Correlator() {
            if ((ex_ != null)) {
                throw ex_;
            }
        }
        
        /// <summary>
        /// Finalizer path: calls Dispose with false. It only runs for instances that were never
        /// disposed explicitly.
        /// </summary>
        ~Correlator() {
            Dispose(false);
        }
        
        /// <summary>
        /// Explicit disposal path. It marks the instance disposed and then stops the finalizer from
        /// running.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            // Without this call the finalizer would call Dispose(false) again later; that is
            // harmless here, but it would keep the object alive until finalization.
            System.GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Sets disposed only on the first call; repeated calls do nothing. The disposing argument
        /// is never read, and the static mcr is left untouched. The forwarding methods do not check
        /// disposed, so they still reach the runtime after Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if ((this.disposed == false)) {
                this.disposed = true;
            }
        }
        
        /// <summary>
        /// Calls getFreWave with no inputs and asks for a single output. The returned MWArray is
        /// that first output.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray getFreWave() {
            return mcr.EvaluateFunction("getFreWave");
        }
        
        /// <summary>
        /// One input, vecA, with a single output.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray getFreWave(MathWorks.MATLAB.NET.Arrays.MWArray vecA) {
            return mcr.EvaluateFunction("getFreWave", vecA);
        }
        
        /// <summary>
        /// Two inputs in the order vecA, vecB. Compare locating, which takes vecB first.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray getFreWave(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB) {
            return mcr.EvaluateFunction("getFreWave", vecA, vecB);
        }
        
        /// <summary>
        /// Three inputs in the order vecA, vecB, fs, with a single output.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray getFreWave(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs) {
            return mcr.EvaluateFunction("getFreWave", vecA, vecB, fs);
        }
        
        /// <summary>
        /// Asks for numArgsOut outputs with no inputs. The array holds the outputs in order; for
        /// example, numArgsOut 2 yields the first output at index 0 and the second at index 1.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] getFreWave(int numArgsOut) {
            return mcr.EvaluateFunction(numArgsOut, "getFreWave");
        }
        
        /// <summary>
        /// vecA as the only input, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] getFreWave(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA) {
            return mcr.EvaluateFunction(numArgsOut, "getFreWave", vecA);
        }
        
        /// <summary>
        /// vecA and vecB as inputs, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] getFreWave(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB) {
            return mcr.EvaluateFunction(numArgsOut, "getFreWave", vecA, vecB);
        }
        
        public MathWorks.MATLAB.NET.Arrays.MWArray[] getFreWave(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs) {
            // Passes all three inputs and returns numArgsOut outputs in order.
            return mcr.EvaluateFunction(numArgsOut, "getFreWave", vecA, vecB, fs);
        }
        
        /// <summary>
        /// Generic form: the elements of argsIn become the inputs in array order, and argsOut
        /// receives the outputs by reference. Here the function name comes before numArgsOut,
        /// unlike the array-returning overloads where the count comes first.
        /// </summary>
        public void getFreWave(int numArgsOut, ref MathWorks.MATLAB.NET.Arrays.MWArray[] argsOut, MathWorks.MATLAB.NET.Arrays.MWArray[] argsIn) {
            mcr.EvaluateFunction("getFreWave", numArgsOut, ref argsOut, argsIn);
        }
        
        /// <summary>
        /// Calls locating with no inputs and a single output.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating() {
            return mcr.EvaluateFunction("locating");
        }
        
        /// <summary>
        /// Unlike getFreWave and typicalFreInter, locating takes vecB as its first input. Callers
        /// moving between these functions must swap the vectors.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB) {
            return mcr.EvaluateFunction("locating", vecB);
        }
        
        /// <summary>
        /// Inputs go as vecB, then vecA; the same order applies to every locating overload below.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA) {
            return mcr.EvaluateFunction("locating", vecB, vecA);
        }
        
        /// <summary>
        /// Adds fs as the third input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs);
        }
        
        /// <summary>
        /// Four inputs ending with dis, which is the fourth input here but the sixth input of
        /// typicalFreInter.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis);
        }
        
        /// <summary>
        /// Five inputs: velo follows dis, as in typicalFreInter.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo);
        }
        
        /// <summary>
        /// Adds material as the sixth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material);
        }
        
        /// <summary>
        /// Adds diamLow as the seventh input; diamHigh can only be supplied by also passing
        /// diamLow.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material, diamLow);
        }
        
        /// <summary>
        /// Eight inputs, with diamLow and diamHigh in that order.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh);
        }
        
        /// <summary>
        /// Adds currNum as the ninth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum);
        }
        
        /// <summary>
        /// Adds maxSnrIn as the tenth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum, MathWorks.MATLAB.NET.Arrays.MWArray maxSnrIn) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn);
        }
        
        /// <summary>
        /// Adds maxFreLowIn as the eleventh input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum, MathWorks.MATLAB.NET.Arrays.MWArray maxSnrIn, MathWorks.MATLAB.NET.Arrays.MWArray maxFreLowIn) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn, maxFreLowIn);
        }
        
        /// <summary>
        /// Full form with all twelve inputs in positional order; the called function receives
        /// exactly these twelve, and this is the longest input list any typed locating overload
        /// offers.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray locating(MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum, MathWorks.MATLAB.NET.Arrays.MWArray maxSnrIn, MathWorks.MATLAB.NET.Arrays.MWArray maxFreLowIn, MathWorks.MATLAB.NET.Arrays.MWArray maxFreHighIn) {
            return mcr.EvaluateFunction("locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn, maxFreLowIn, maxFreHighIn);
        }
        
        /// <summary>
        /// Asks for numArgsOut outputs of locating with no inputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut) {
            return mcr.EvaluateFunction(numArgsOut, "locating");
        }
        
        /// <summary>
        /// vecB alone as input, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB);
        }
        
        /// <summary>
        /// vecB and vecA as inputs, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA);
        }
        
        /// <summary>
        /// Adds fs as the third input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs);
        }
        
        /// <summary>
        /// Adds dis as the fourth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis);
        }
        
        /// <summary>
        /// Adds velo as the fifth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo);
        }
        
        /// <summary>
        /// Adds material as the sixth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material);
        }
        
        /// <summary>
        /// Adds diamLow as the seventh input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material, diamLow);
        }
        
        /// <summary>
        /// Adds diamHigh as the eighth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh);
        }
        
        /// <summary>
        /// Adds currNum as the ninth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum);
        }
        
        /// <summary>
        /// Adds maxSnrIn as the tenth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum, MathWorks.MATLAB.NET.Arrays.MWArray maxSnrIn) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn);
        }
        
        /// <summary>
        /// Adds maxFreLowIn as the eleventh input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum, MathWorks.MATLAB.NET.Arrays.MWArray maxSnrIn, MathWorks.MATLAB.NET.Arrays.MWArray maxFreLowIn) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn, maxFreLowIn);
        }
        
        /// <summary>
        /// All twelve inputs, returning numArgsOut outputs. To pass more inputs or build the
        /// argument list at run time, use the argsIn overload below.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] locating(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo, MathWorks.MATLAB.NET.Arrays.MWArray material, MathWorks.MATLAB.NET.Arrays.MWArray diamLow, MathWorks.MATLAB.NET.Arrays.MWArray diamHigh, MathWorks.MATLAB.NET.Arrays.MWArray currNum, MathWorks.MATLAB.NET.Arrays.MWArray maxSnrIn, MathWorks.MATLAB.NET.Arrays.MWArray maxFreLowIn, MathWorks.MATLAB.NET.Arrays.MWArray maxFreHighIn) {
            return mcr.EvaluateFunction(numArgsOut, "locating", vecB, vecA, fs, dis, velo, material, diamLow, diamHigh, currNum, maxSnrIn, maxFreLowIn, maxFreHighIn);
        }
        
        /// <summary>
        /// Generic form for locating. argsIn must already be in vecB, vecA, fs order, because its
        /// elements are passed positionally.
        /// </summary>
        public void locating(int numArgsOut, ref MathWorks.MATLAB.NET.Arrays.MWArray[] argsOut, MathWorks.MATLAB.NET.Arrays.MWArray[] argsIn) {
            mcr.EvaluateFunction("locating", numArgsOut, ref argsOut, argsIn);
        }
        
        /// <summary>
        /// Calls typicalFreInter with no inputs and a single output.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter() {
            return mcr.EvaluateFunction("typicalFreInter");
        }
        
        /// <summary>
        /// vecA alone as input; this function, like getFreWave, takes vecA first.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA) {
            return mcr.EvaluateFunction("typicalFreInter", vecA);
        }
        
        /// <summary>
        /// vecA and vecB as inputs, in that order.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB) {
            return mcr.EvaluateFunction("typicalFreInter", vecA, vecB);
        }
        
        /// <summary>
        /// Adds fs as the third input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs) {
            return mcr.EvaluateFunction("typicalFreInter", vecA, vecB, fs);
        }
        
        /// <summary>
        /// Adds freLow as the fourth input. Here the frequency bounds come before dis, whereas
        /// locating puts dis right after fs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow) {
            return mcr.EvaluateFunction("typicalFreInter", vecA, vecB, fs, freLow);
        }
        
        /// <summary>
        /// Adds freHigh as the fifth input, after freLow.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow, MathWorks.MATLAB.NET.Arrays.MWArray freHigh) {
            return mcr.EvaluateFunction("typicalFreInter", vecA, vecB, fs, freLow, freHigh);
        }
        
        /// <summary>
        /// Adds dis as the sixth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow, MathWorks.MATLAB.NET.Arrays.MWArray freHigh, MathWorks.MATLAB.NET.Arrays.MWArray dis) {
            return mcr.EvaluateFunction("typicalFreInter", vecA, vecB, fs, freLow, freHigh, dis);
        }
        
        /// <summary>
        /// Full form with seven inputs, ending with velo.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray typicalFreInter(MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow, MathWorks.MATLAB.NET.Arrays.MWArray freHigh, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo) {
            return mcr.EvaluateFunction("typicalFreInter", vecA, vecB, fs, freLow, freHigh, dis, velo);
        }
        
        /// <summary>
        /// Asks for numArgsOut outputs of typicalFreInter with no inputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter");
        }
        
        /// <summary>
        /// vecA alone as input, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA);
        }
        
        /// <summary>
        /// vecA and vecB as inputs, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA, vecB);
        }
        
        /// <summary>
        /// Adds fs as the third input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA, vecB, fs);
        }
        
        /// <summary>
        /// Adds freLow as the fourth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA, vecB, fs, freLow);
        }
        
        /// <summary>
        /// Adds freHigh as the fifth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow, MathWorks.MATLAB.NET.Arrays.MWArray freHigh) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA, vecB, fs, freLow, freHigh);
        }
        
        /// <summary>
        /// Adds dis as the sixth input.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow, MathWorks.MATLAB.NET.Arrays.MWArray freHigh, MathWorks.MATLAB.NET.Arrays.MWArray dis) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA, vecB, fs, freLow, freHigh, dis);
        }
        
        /// <summary>
        /// All seven inputs, returning numArgsOut outputs.
        /// </summary>
        public MathWorks.MATLAB.NET.Arrays.MWArray[] typicalFreInter(int numArgsOut, MathWorks.MATLAB.NET.Arrays.MWArray vecA, MathWorks.MATLAB.NET.Arrays.MWArray vecB, MathWorks.MATLAB.NET.Arrays.MWArray fs, MathWorks.MATLAB.NET.Arrays.MWArray freLow, MathWorks.MATLAB.NET.Arrays.MWArray freHigh, MathWorks.MATLAB.NET.Arrays.MWArray dis, MathWorks.MATLAB.NET.Arrays.MWArray velo) {
            return mcr.EvaluateFunction(numArgsOut, "typicalFreInter", vecA, vecB, fs, freLow, freHigh, dis, velo);
        }
        
        /// <summary>
        /// Generic form for typicalFreInter. argsIn is spread positionally, and argsOut is filled
        /// by the runtime through the ref parameter.
        /// </summary>
        public void typicalFreInter(int numArgsOut, ref MathWorks.MATLAB.NET.Arrays.MWArray[] argsOut, MathWorks.MATLAB.NET.Arrays.MWArray[] argsIn) {
            mcr.EvaluateFunction("typicalFreInter", numArgsOut, ref argsOut, argsIn);
        }
        
        /// <summary>
        /// Blocks the calling thread until every figure window opened through the shared runtime is
        /// closed. It waits on figures from any instance, since all instances share mcr.
        /// </summary>
        public void WaitForFiguresToDie() {
            mcr.WaitForFiguresToDie();
        }
    }
}
