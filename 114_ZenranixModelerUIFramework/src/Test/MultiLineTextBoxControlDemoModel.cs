/*
 * Holds the starting values a multi-line text box demo binds to: a numbered code sample, a line
 * count, texts for an enabled and a disabled box, an editability flag with its own text, a maximum
 * length of 22 and a dynamic-height flag.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test {
	internal class MultiLineTextBoxControlDemoModel {

		public string MonospacedFontText { get; set; } = "1. class Hello\n2. {\n3.   static void Main(string[] args)\n4.   {\n5.     System.Console.WriteLine(\"Hello World!\");\n6.   }\n7. }";

		public int MultilineTextBoxLineCount { get; set; } = 3;
		public string EnabledMultilineTextBoxText { get; set; } = CreateMultiLineText(3);
		public string DisabledMultilineTextBoxText { get; } = CreateMultiLineText(2);

		public bool IsMultilineTextBoxEnabled { get; set; } = true;
		public string IsMultilineTextBoxEnabledTextBoxText { get; set; } = "Conditional\neditability";
		public int MultilineTextBoxMaxLength { get; set; } = 22;
		public bool HasDynamicHeight { get; set; } = true;

		/// <summary>
		/// Numbers each line from 1 and joins the lines with Environment.NewLine, so count 3 gives
		/// three sentences numbered 1 to 3 on separate lines; a count of 0 or less gives an empty
		/// string.
		/// </summary>
		public static string CreateMultiLineText(int count) {
			var lines = new List<string>();
			for (var i = 0; i < count; i++) {
				lines.Add($"{i + 1}. The quick fox jumps over the lazy dog.");
			}
			return string.Join(Environment.NewLine, lines);
		}
	}
}
