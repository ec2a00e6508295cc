/*
 * Maps between PHP type names and the XOBJ_DTYPE constant names used in generated code.
 */
namespace ZendeNo.ExtoolsD.Legacy
{
	public class LegacyUtils
	{
		// 入力されたPHPの変数型名をExtoolsの変数型名に置き換える
		//   例えば、PHPの"bool"を、Extoolsの"XOBJ_DTYPE_BOOL"へ即す
		public static string ConvertDTYPE(string type)
		{
			switch (type) {
				case "bool":   return "XOBJ_DTYPE_BOOL";
				case "int":    return "XOBJ_DTYPE_INT";
				case "float":  return "XOBJ_DTYPE_FLOAT";
				case "string": return "XOBJ_DTYPE_STRING";
				case "text":   return "XOBJ_DTYPE_TEXT";
			}
			// Any other input maps to the string type; for example, "double" gives
			// XOBJ_DTYPE_STRING.
			return "XOBJ_DTYPE_STRING";
		}
		
		public static string ConvertStringTYPE(string type)
		{
			// Both the constant and the short name are accepted, so this reverses ConvertDTYPE for
			// the five listed types. Anything else gives "unknown".
			switch (type) {
				case "XOBJ_DTYPE_BOOL":   case "bool":   return "bool";
				case "XOBJ_DTYPE_INT":    case "int":    return "int";
				case "XOBJ_DTYPE_FLOAT":  case "float":  return "float";
				case "XOBJ_DTYPE_STRING": case "string": return "string";
				case "XOBJ_DTYPE_TEXT":	  case "text":   return "text";
			}
			return "unknown";
		}
	}
}
