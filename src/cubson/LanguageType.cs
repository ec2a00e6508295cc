/*
 * Declares four internal language kinds: Main, Admin, Modinfo and Block.
 */
using ZendeNo.ExtoolsD.Language;

namespace cubson
{
	internal enum LanguageType {
		Main , Admin , 
		Modinfo , Block
	}
}
