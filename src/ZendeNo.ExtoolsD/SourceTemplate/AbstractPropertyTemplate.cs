/*
 * Base for templates that render one named PHP class property into result lines.
 */
namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/// <summary>
	/// プロパティテンプレートを定義するクラス。
	/// </summary>
	public abstract class AbstractPropertyTemplate : ITemplateRenderable
	{
		public string Name;
		
		public abstract void Render();
		public abstract void Render(TemplateRenderFilter filter);
		public abstract string[] GetResult();
	}
}
