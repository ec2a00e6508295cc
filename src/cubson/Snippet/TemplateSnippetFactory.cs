/*
 * Maps a fixed set of three snippet names to their classes and hands the chosen one its name and
 * parameters; any other name returns null.
 */
using ZendeNo.ExtoolsD;

namespace cubson.Snippet {
    internal class TemplateSnippetFactory {
        public static AbstractSnippet getInstance(string name, string[] param) {
            AbstractSnippet snippet = null;

            switch (name) {
                case "html_options":
                    snippet = new HtmlOptions();
                    break;
                case "html_radios":
                    snippet = new HtmlRadios();
                    break;
                case "html_checkbox_array":
                    snippet = new HtmlCheckboxArray();
                    break;
            }

            // Skipped for unknown names, so the null result reaches the caller unchanged.
            if (snippet != null) {
                snippet.setOperation(name);
                snippet.setParam(param);
            }
            return snippet;
        }
    }
}
