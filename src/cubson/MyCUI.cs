/*
 * Console host for cubson. Initialize reads the XOOPS root path and module dirname from
 * XOOPS_ROOT_PATH and MODULE_NAME and registers MyFactory. Commands cast mCui to MyCUI to read
 * these values. Setting Dirname also writes MODULE_NAME into the process environment.
 */
using System;
using ZendeNo.ExtoolsD.CUIFramework;

namespace cubson
{
	public class MyCUI : CUI
	{
        private string mXoopsRootPath;
        private string mDirname;

        /// <summary>
        /// Has no setter; it is read from the environment in Initialize.
        /// </summary>
        public string XoopsRootPath { get { return this.mXoopsRootPath; } }
        public string Dirname
        {
            get
            {
                return this.mDirname;
            }

            set
            {
                Environment.SetEnvironmentVariable("MODULE_NAME", value);
                this.mDirname = value;
            }
        }

		public MyCUI()
		{
			this.Version = "1.00 Alpha (0.98.1)";
			this.Name = "cubson";
			this.Prompt = "cubson> ";
		}

        protected override void Initialize()
        {
            mXoopsRootPath = Environment.GetEnvironmentVariable("XOOPS_ROOT_PATH");
            // The backing field is assigned directly here, so the Dirname setter does not run
            // during startup.
            mDirname = Environment.GetEnvironmentVariable("MODULE_NAME");
            
            this.RegisterFactory(new MyFactory());
        }

		protected override string[] GetHelp()
		{
			string[] help = 
			{ 
				this.Name + " " + Version,
			};

			return help;
		}

        /// <summary>
        /// Both null and the empty string count as unset; HasDirname applies the same rule to
        /// Dirname.
        /// </summary>
        public bool HasXoopsRootPath()
        {
            if (this.mXoopsRootPath == null) {
                return false;
            }
            return this.mXoopsRootPath.Length > 0;
        }

        public bool HasDirname()
        {
            if (this.Dirname == null) {
                return false;
            }
            return this.Dirname.Length > 0;
        }

        /// <summary>
        /// The root path is checked first, so when neither value is set the root-path exception is
        /// thrown. With both set, /var/www and news give /var/www/modules/news/xoops_version.php.
        /// </summary>
        public string GetXoopsVersionPath()
        {
            if (!this.HasXoopsRootPath()) {
                throw new Exception("The XoopsRootPath is not set");
            }
            if (!this.HasDirname()) {
                throw new Exception("The modulename is not set");
            }
            return this.mXoopsRootPath + "/modules/" + this.mDirname + "/xoops_version.php";
        }
	}
}
