// Stand-in for the product's WPF renderer, WPFUserInterface.CutRenderer, which draws cut objects
// into an image file; WPF does not run here. It writes the converted cut objects to the named
// file as plain text: a line for the render, then a line for each cut object and one for each of
// its paths.
using System.Globalization;
using System.IO;
using System.Linq;

namespace WPFUserInterface
{
    internal class CutRenderer
    {
        public int LineWidth { get; set; }
        public bool IsDash { get; set; }

        public void Render(NativeCuttingNest.CutObjects cutObjects, string fileName, double fileWidth, double fileHeight, double imageWidth, double imageHeight, bool vectorOnly)
        {
            using (var writer = new StreamWriter(fileName))
            {
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "render file {0}x{1} image {2}x{3} line {4} dash {5} vector {6}",
                    fileWidth, fileHeight, imageWidth, imageHeight, LineWidth, IsDash, vectorOnly));
                foreach (NativeCuttingNest.CutObject cutObject in cutObjects)
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "object page {0} colour {1:X6} width {2}", cutObject.Page, cutObject.Color, cutObject.LineWidth));
                    foreach (var path in cutObject.Paths)
                    {
                        writer.WriteLine("  path " + string.Join(" ", path.Select(point => string.Format(CultureInfo.InvariantCulture, "{0},{1}", point.X, point.Y))));
                    }
                }
            }
        }
    }
}
