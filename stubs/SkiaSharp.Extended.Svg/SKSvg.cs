// Stand-in for SkiaSharp.Extended.Svg: reads the SVG document (malformed XML throws XmlException), takes
// its viewBox (or, without one, the picture's bounds) and has Svg.Skia record the picture.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        private readonly global::Svg.Skia.SKSvg _svg = new global::Svg.Skia.SKSvg();

        public SKPicture Picture { get; private set; }

        public SKRect ViewBox { get; private set; }

        public SKPicture Load(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);

            memory.Position = 0;
            XDocument document = XDocument.Load(memory);
            float[] viewBox = ((string)document.Root?.Attribute("viewBox") ?? string.Empty)
                .Split(new[] { ' ', ',', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(part => float.Parse(part, CultureInfo.InvariantCulture))
                .ToArray();

            memory.Position = 0;
            Picture = _svg.Load(memory);
            ViewBox = viewBox.Length == 4
                ? SKRect.Create(viewBox[0], viewBox[1], viewBox[2], viewBox[3])
                : Picture?.CullRect ?? SKRect.Empty;
            return Picture;
        }
    }
}
