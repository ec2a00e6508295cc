/*
 * Generators report a directory and write their output under a base path.
 */
namespace ZendeNo.ExtoolsD.Generator
{
	public interface IProjectGenerator
	{
		string GetDirectory();
		void Generate(string basePath, Logger logger);
	}
}
