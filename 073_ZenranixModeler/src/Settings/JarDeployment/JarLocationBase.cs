/*
 * Abstract model element for one JAR file entry in the JAR deployment settings. It keeps the JAR
 * file name in an undo-aware value so edits go through the undo support. Comparing two entries is
 * left to each subclass through IsEqualTo.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings.JarDeployment
{    
    /// <summary>
    /// Representation of <c>Settings$JarLocationBase</c>.
    /// </summary>
    [ModelClass("Settings", "JarLocationBase", SdkName="Settings$JarLocationBase")]
    public abstract class JarLocationBase : DocumentObject<JarDeploymentSettings>
    {
        public const string DEFAULT_JAR_FILE_NAME = "";        
        private readonly UndoAware<string> _jarFileName;
		
		/// <summary>
		/// Each subclass decides which of its fields take part in the comparison; the argument may
		/// be null.
		/// </summary>
		public abstract bool IsEqualTo(JarLocationBase? exclusion);

        protected JarLocationBase(JarDeploymentSettings container, string jarFileName) : base(container)
        {
            _jarFileName = new UndoAware<string>(this, jarFileName);
        }
        
        [ModelProperty("JarFileName", RetentionType.StoredInMemory, SdkName="jarFileName")]
        public string JarFileName
        {
            get => _jarFileName.Value;
            set => _jarFileName.Value = value;
        }
    }
}
