/*
 * Checks the program assembly's embedded resources. Every string key its source asks for must have
 * a text, and the image strips, icon and about-box logo must have the image counts and sizes the
 * code relies on.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace SelriNia.Podium.Tests
{
	/// <summary>The program's embedded resources: the texts its code asks for and the images it loads by name.</summary>
	public class ResourceTests
	{
		[Fact]
		public void EveryKeyTheCodeAsksForHasAText()
		{
			string root = System.AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test's run folder to the folder holding PodiumPlus.csproj. If no
			// folder holds it, GetDirectoryName ends in null and the test fails with an exception.
			while (!File.Exists(Path.Combine(root, "PodiumPlus.csproj")))
			{
				root = Path.GetDirectoryName(root);
			}
			// Keys in the code, and the toolbar tooltips built at run time ("btnMain" + index, ...)
			List<string> keys = new[] { "SelriNia.Podium" }
				.SelectMany(dir => Directory.GetFiles(Path.Combine(root, dir), "*.cs", SearchOption.AllDirectories))
				.SelectMany(file => Regex.Matches(File.ReadAllText(file), @"GetString\(\s*""(\w+)""\s*\)").Cast<Match>())
				.Select(m => m.Groups[1].Value)
				.Concat(Enumerable.Range(0, 15).Select(i => "btnMain" + i))
				.Concat(Enumerable.Range(0, 5).Select(i => "btnLapExplorer" + i))
				.Concat(Enumerable.Range(0, 3).Select(i => "btnCircuitMap" + i))
				.Distinct().ToList();

			ResourceManager strings = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(ProgramSettings).Assembly);
			// Only literal keys in GetString("...") calls are found. This total therefore changes
			// whenever such a key is added or removed, and it must be updated with it.
			Assert.Equal(359, keys.Count);
			Assert.DoesNotContain(keys, key => string.IsNullOrEmpty(strings.GetString(key)));
		}

		[Fact]
		public void ImageStripsHoldAnImageForEveryIndexTheCodeUses()
		{
			Dictionary<string, int> strips = new Dictionary<string, int> {
				{ "maintoolbar.bmp", 15 }, { "lapexplorertoolbar.bmp", 5 }, { "lapexplorernodeicons.bmp", 4 },
				{ "circuitmaptoolbar.bmp", 3 }, { "maptabicons.bmp", 2 }, { "datatabicons.bmp", 2 } };
			foreach (KeyValuePair<string, int> strip in strips)
			{
				ImageList list = new ImageList();
				// AddStrip cuts the bitmap into images of the list's default 16-pixel width, so a
				// 15-image strip must be 240 pixels wide.
				list.Images.AddStrip(new Bitmap(typeof(ProgramSettings), strip.Key));
				Assert.Equal(strip.Value, list.Images.Count);
			}
			Assert.Equal(16, new Icon(typeof(ProgramSettings), "selrinia.ico").Width);

			ResourceManager about = new ResourceManager("SelriNia.Podium.HelpAboutDialog", typeof(ProgramSettings).Assembly);
			Assert.Equal(new Size(72, 56), ((Bitmap)about.GetObject("picLogo.Image")).Size);
		}
	}
}
