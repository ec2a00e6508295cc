/*
 * Templates render, optionally through a filter, and give lines by GetResult, or load from a file.
 */
namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/**
	 * 	@class	ITemplateRenderable
	 */
	public interface ITemplateRenderable
	{
		void Render();
		void Render(TemplateRenderFilter filter);
		string[] GetResult();
	}

	/**
	 * 	@class	ITemplateLoadable
	 */
	public interface ITemplateLoadable
	{
		bool Load(string filepath, Logger logger);
		bool Load(string filepath);
	}
}
