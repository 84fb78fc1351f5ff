/*
 * Turns a format option string into XmlFormatOptions flags. Parse tries enum names first, then a
 * short string of the letters a, b, c, d, i and p with one flag per letter, then words separated
 * by commas or spaces and matched by prefix. Contains runs Parse and tests the result.
 */
using System;
using System.Text.RegularExpressions;

using Drareno.Services;

namespace Drareno.Drawing {

    public class XmlFormatUtil {

        public static readonly String OPTIONS = "Options";
        public static readonly String VERSION = "Version";

        public static XmlFormatOptions Parse(String str) {
            try {
                return (XmlFormatOptions) Enum.Parse(typeof(XmlFormatOptions), str, true);
            }
            catch (Exception) {
                XmlFormatOptions options = XmlFormatOptions.None;

                str = str.ToLower();
                // Each letter adds one flag, regardless of order or repeats; "bad" sets brushes,
                // plot attributes and draw context.
                if (new Regex("^[abcdip]+$").Match(str).Success) {
                    foreach (char c in str) {
                        switch (c) {
                            case 'a': options |= XmlFormatOptions.IncludePlotAttribs; break;
                            case 'b': options |= XmlFormatOptions.IncludeBrushes; break;
                            case 'c': options |= XmlFormatOptions.IncludePages; break;
                            case 'd': options |= XmlFormatOptions.IncludeDrawContext; break;
                            case 'i': options |= XmlFormatOptions.IncludeImages; break;
                            case 'p': options |= XmlFormatOptions.IncludePens; break;
                        }
                    }
                }
                else {
                    // Unknown and empty words are skipped. Two words give plot attributes, "a…"
                    // for attributes and "pl…" for plotattributes, while a lone "p" falls through
                    // to pens. Example: "brushes, pens" sets brushes and pens.
                    foreach (String f in str.Split(new Char[] {',', ' '})) {
                        if (f.Length > 0) {
                            if (Match(f, "attributes", 1)) {
                                options |= XmlFormatOptions.IncludePlotAttribs;
                            }
                            else if (Match(f, "brushes", 1)) {
                                options |= XmlFormatOptions.IncludeBrushes;
                            }
                            else if (Match(f, "containedpages", 1)) {
                                options |= XmlFormatOptions.IncludePages;
                            }
                            else if (Match(f, "drawcontext", 1)) {
                                options |= XmlFormatOptions.IncludeDrawContext;
                            }
                            else if (Match(f, "plotattributes", 2)) {
                                options |= XmlFormatOptions.IncludePlotAttribs;
                            }
                            else if (Match(f, "images", 1)) {
                                options |= XmlFormatOptions.IncludeImages;
                            }
                            else if (Match(f, "pens", 1)) {
                                options |= XmlFormatOptions.IncludePens;
                            }
                        }
                    }
                }
                return options;
            }
        }

        private static bool Match(String text, String pattern, int min) {
            return pattern.StartsWith(text) &&
                   text.Length >= min &&
                   text.Substring(0, min) == pattern.Substring(0, min);
        }

        /// <summary>
        /// True only when every bit of option is set in the parsed string.
        /// </summary>
        public static bool Contains(String format, XmlFormatOptions option) {
            XmlFormatOptions options = Parse(format);
            return (options & option) == option;
        }

        private XmlFormatUtil() {
        }
    }
}
