/*
 * Template helpers: access levels, an internal required-file contract and a string filter
 * delegate.
 */
namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/**
	 *	@enum	AccessLevel
	 */
	public enum AccessLevel
	{
		PRIVATE,
		PROTECTED,
		PUBLIC,
		NONE
	}

	/**
	 * 	@interface	IRequiredFileTemplate 
	 */
	interface IRequiredFileTemplate
	{
		string[] Render();
	}

	/**
	 * 	@delegate	TemplateRenderFilter
	 */
	public delegate string TemplateRenderFilter(string buf);
}
