using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Drareno.Alias;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Services.Drawing;
using Xunit;

namespace Gear.Tests
{
	public class DrawingCoreTests
	{
		// Every test goes through the shared IPenService the plot handlers and XML formatters use.
		static IPenService Pens => PenContainer.Instance;

		[Fact]
		public void PenShortcutIsParsedRegisteredAndWrittenBackAsItsShortcut()
		{
			// P<colour><dash><width><align>: 3 = Red, 2 = Dash, 4 = 0.5, 2 = Inset
			Pen pen = Pens.Get("P3242");
			Assert.Equal(Color.Red, pen.Color);
			Assert.Equal(DashStyle.Dash, pen.DashStyle);
			Assert.Equal(0.5f, PenContainer.GetPenWidth(pen), 4);
			Assert.Equal(PenAlignment.Inset, pen.Alignment);
			Assert.Same(pen, Pens.Get("P3242"));
			Assert.Equal("P3242", Pens.ToName(pen));

			// missing digits take the defaults (Solid, smallest width, Center); digits past a table clamp to its end
			Pen blue = Pens.Get("P5");
			Assert.Equal(Color.Blue, blue.Color);
			Assert.Equal(DashStyle.Solid, blue.DashStyle);
			Assert.Equal(PenContainer.DefaultPenWidth, PenContainer.GetPenWidth(blue), 4);
			Assert.Equal(PenAlignment.Center, blue.Alignment);
			Pen clamped = Pens.Get("P9999");
			Assert.Equal(DashStyle.Dot, clamped.DashStyle);
			Assert.Equal(PenAlignment.Right, clamped.Alignment);

			// an unregistered pen that fits the tables is named by its shortcut, trailing default digit left out
			Pen drawn = new Pen(Color.Blue) { DashStyle = DashStyle.Dot };
			PenContainer.SetPenWidth(drawn, 0.325f);
			Assert.Equal("P553", Pens.ToName(drawn));
		}

		[Fact]
		public void EqualPenIsResolvedToTheRegisteredOne()
		{
			Pen registered = Pens.Get("P3242");
			Pen parsed = new Pen(Color.Red) { DashStyle = DashStyle.Dash, Alignment = PenAlignment.Inset };
			PenContainer.SetPenWidth(parsed, 0.5f);
			Assert.Same(registered, Pens.Get(parsed));
			Assert.Same(registered, Pens.Get("P3242"));
		}

		[Fact]
		public void UnknownShortcutGivesNoPenAndRegistersNothing()
		{
			Assert.Null(Pens.Get("P12x"));
			Assert.Null(Pens.Get("Bogus"));
			var keys = Pens.GetKeyList().Cast<string>().ToList();
			Assert.DoesNotContain("P12x", keys);
			Assert.DoesNotContain("Bogus", keys);
		}

		[Fact]
		public void AliasTreeKeepsKeyedLeavesAndMergeSetsTheirValues()
		{
			var title = new TextAttrib("old") { AliasKey = "Title" };
			var cell = new TableItem();
			cell.Add(title);
			cell.Add(new TextAttrib("no key"));

			// as XmlHandler.ExportAliasEntries: the tree keeps only the keyed leaf
			AliasNode tree = AliasNode.CreateAliasTree(cell, false);
			Assert.Single(tree.Nodes);
			Assert.Same(title, tree.Nodes["[TextAttrib]"].Alias);
			AliasEntry entry = Assert.Single(AliasUtil.ConvertNodeToEntries(tree));
			Assert.Equal("Title", entry.AliasKey);
			Assert.Equal("old", entry.AliasValue.ToString());

			// as ImportAliasEntries: the entry is found by its key and its value assigned
			AliasUtil.MergeAliasEntries(cell, new[] { new AliasEntry("Title", new StringRef("new")) });
			Assert.Equal("new", title.Text);
			Assert.Same(title, AliasUtil.LookupKey(cell, "Title"));

			// a page without keyed leaves gives no tree and no entries, but design mode keeps it
			Assert.Null(AliasNode.CreateAliasTree(new TableItem(), false));
			Assert.Null(AliasUtil.ConvertNodeToEntries(null));
			Assert.NotNull(AliasNode.CreateAliasTree(new TableItem(), true));
		}
	}
}
