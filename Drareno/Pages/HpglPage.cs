/*
 * Holds a page whose content is a string of HPGL plotter commands. Split cuts a stream into pages
 * through Parser. The Commands setter normalizes the text, passes it with PaperInfo to
 * Parser.Format and then calls Sync. DrawBackground replays the commands over the base background,
 * with the origin moved to the paper's lower-left margin corner.
 */
namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Xml;
using Drareno.Pages.Hpgl;

public class HpglPage: PageBase, IHpglPage {

   private string _cmds;

   public static HpglPage[] Split(Stream stream)
   {
      return Parser.Split(stream);
   }

   public HpglPage(): base() {}
   public HpglPage(int pageNr): base(pageNr) {}
   public HpglPage(int pageNr, PaperInfo paper): base(pageNr, paper) {}

   public string Commands {
      get { return _cmds; }
      set {
         if (value != null) {
            // The normalized buffer is what gets stored, so CommandsLength counts normalized
            // characters; assigning null clears it and makes CommandsLength return -1.
            _cmds = Parser.NormBuffer(value);
            Parser.Format(_cmds, PaperInfo);
         } else {
            _cmds = null;
         }
         Sync();
      }
   }

   public int CommandsLength {
      get {
        if (_cmds == null)
           return -1;
        return _cmds.Length;
      }
   }

   protected override void DrawBackground(Graphics g, object dc)
   {
      base.DrawBackground (g, dc);

      if (_cmds != null) {
         Matrix m = g.Transform;
         float x = PaperInfo.LeftMargin;
         float y = PaperInfo.BottomMargin;

         // The origin goes LeftMargin in from the left and BottomMargin up from the bottom edge.
         // The transform saved above is put back after drawing, so the base background and later
         // drawing are unaffected.
         g.TranslateTransform(x, Height-y);

         Parser.Draw (_cmds, g, dc);

         g.Transform = m;
      }
   }
}
}
