/*
 * Builds one PHP class file for a module. The constructor creates the file and class from the
 * subclass's names, and Constract fills in requires, properties and methods in that order.
 */
using ZendeNo.ExtoolsD.SourceTemplate;

namespace ZendeNo.ExtoolsD.Utils
{
	public abstract class PHPFileBuilder
	{
		public string Dirname;
		public string Package;
		
		protected FileTemplate mFile;
		protected ClassTemplate mClass;
		
		public PHPFileBuilder(string dirname)
		{
			Dirname = dirname;
			Package = XoopsUtils.Ucfirst(dirname);
			mFile = new FileTemplate(Package, className() + ".class.php");
			// className and baseClassName run from this base constructor, before any subclass
			// constructor body, so they must not rely on fields that body sets.
			mClass = mFile.CreateClass(className(), baseClassName());
		}
		
		protected abstract string className();
		protected abstract string baseClassName();
		protected abstract void createRequire();
		protected abstract void createProperty();
		protected abstract void createMethod();
		protected abstract string savePath();
		
		public void Constract()
		{
			createRequire();
			createProperty();
			createMethod();
		}
		
		public bool Save(string path)
		{
			try {
				mFile.SaveTo(path + "/" + savePath());
			} catch {
				return false;
			}
			return true;
		}
	}
}
