/*
 * Round-trips objects through the XML layer and checks the results. XmlFacade formats a page
 * holding a frame and a line, a point and a button's cursor, then parses them back.
 * ControlSerializer exports a form's texts, takes an added German entry, and imports either
 * language into the controls. Unknown elements and missing files are checked as well. The static
 * constructor runs before any test, so the formatters are registered before the first Format or
 * Parse.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Drareno.Drawing;
using Drareno.Pages;
using Drareno.Serial;
using Drareno.Services;
using Drareno.Util;
using Drareno.Xml;
using Xunit;

namespace Gear.Tests
{
	public class XmlLayerTests
	{
		static XmlLayerTests()
		{
			// as the program starts: ServiceRegistry's static constructor runs XmlFormatterRegistry.Init
			ServiceRegistry.GetInstance();
		}

		[Fact]
		public void XmlFacadeRoundTripsAPageWithAFrameAndALine()
		{
			Page page = new Page(3);
			Frame frame = new Frame("Plot", 10, 20, 80, 40, 0);
			frame.Shapes.Add(new DLine(1, 2, 30, 25));
			page.Shapes.Add(frame);

			string xml;
			XmlFacade.Format(page, PageUtil.CreateAttributes(XmlFormatOptions.SaveDefault), out xml);
			Assert.Contains("<Geometry X=\"1\" Y=\"2\" Phi=\"30\" Len=\"25\" />", xml); // LineFormatter, joined via [XmlFormatter]
			IDictionary attribs;
			Page back = (Page)XmlFacade.Parse(new StringReader(xml), out attribs);

			// The options passed to Format were SaveDefault, but the test expects the options
			// attribute read back to parse as Default.
			Assert.Equal(XmlFormatOptions.Default, Enum.Parse(typeof(XmlFormatOptions), (string)attribs[XmlFormatUtil.OPTIONS]));
			Frame f = (Frame)Assert.Single(back.Shapes);
			Assert.Equal("Plot", f.Name);
			Assert.Equal(80, f.Width);
			DLine line = (DLine)Assert.Single(f.Shapes);
			Assert.Equal(25, line.Length);
			Assert.Equal(30, line.Phi, 3);

			// a curve point with a deviation along x (Phi 0 is not written) keeps its deviation
			XmlFacade.Format(new Pt2d(3, 4, 0, 2), out xml);
			Pt2d pt = (Pt2d)XmlFacade.Parse(new StringReader(xml));
			Assert.Equal(5, pt.DevX, 3);
			Assert.Equal(4, pt.DevY, 3);

			// a control's standard cursor is read back in another process, where its handle differs
			Button button = new Button();
			button.Cursor = Cursors.Hand;
			XmlFacade.Format(button, out xml);
			// Setting the handle to 1 means Assert.Same only passes if parsing finds the standard
			// cursor without relying on the written handle value.
			xml = xml.Replace("Handle=\"" + Cursors.Hand.Handle.ToInt32() + "\"", "Handle=\"1\"");
			Assert.Same(Cursors.Hand, ((Button)XmlFacade.Parse(new StringReader(xml))).Cursor);
		}

		[Fact]
		public void ControlSerializerImportsATranslatedTextIntoAControl()
		{
			using (Form form = new Form())
			using (MemoryStream ms = new MemoryStream())
			{
				form.Name = "mainView";
				form.Text = "Main";
				Button ok = new Button();
				ok.Name = "okButton";
				ok.Text = "OK";
				form.Controls.Add(ok);
				Label hint = new Label();
				hint.Name = "hintLabel";
				hint.Text = "Press \"Start\"\nthen wait";
				form.Controls.Add(hint);
				ControlSerializer ser = new ControlSerializer();
				ser.ExportToXml(form, ms);

				// a translator adds the German text for the button only
				ms.Position = 0;
				XmlDocument doc = new XmlDocument();
				doc.Load(ms);
				// The exported element is looked up as OkButton, although the control's Name is
				// okButton.
				XmlElement text = doc["Root"]["Controls"]["OkButton"]["Text"];
				Assert.Equal("OK", text["en"].InnerText);
				text.AppendChild(doc.CreateElement("de")).InnerText = "Weiter";
				// de is added both to the button's Text and to the Languages list, which the next
				// check expects to read en, de.
				doc["Root"]["Languages"].AppendChild(doc.CreateElement("de"));
				// Truncating first keeps any tail of the earlier, shorter export from remaining
				// after the saved document.
				ms.SetLength(0);
				doc.Save(ms);

				Assert.Equal(new[] { "en", "de" }, ser.GetSupportedLanguages(ms));
				ser.ImportFromXml(form, ms, "de");
				Assert.Equal("Weiter", ok.Text);
				// The form has no de entry, so the import leaves its current text unchanged.
				Assert.Equal("Main", form.Text);
				// The hint is cleared so that only the en import can restore it, which shows the
				// quotes and the line break survived the round trip.
				hint.Text = "";
				ser.ImportFromXml(form, ms, "en");
				Assert.Equal("OK", ok.Text);
				Assert.Equal("Press \"Start\"\nthen wait", hint.Text);
			}
		}

		[Fact]
		public void UnknownElementParsesAsNullAndAMissingFileThrows()
		{
			// An element with no registered formatter gives null instead of an exception.
			Assert.Null(XmlFacade.Parse(new StringReader("<Root><Gizmo Value=\"1\" /></Root>")));
			Assert.Throws<FileNotFoundException>(() => XmlFacade.Parse(Path.Combine(Path.GetTempPath(), "no-such-page.xml")));
		}
	}
}
