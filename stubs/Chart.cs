// Stand-in for the chart renderer System.Web.Helpers.Chart (neither in Mono nor served here):
// only the members the site calls; draws each series as labelled columns into an image.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Web.Helpers
{
    public class Chart
    {
        private readonly int width, height;
        private readonly List<KeyValuePair<string, double>> columns = new List<KeyValuePair<string, double>>();

        public Chart(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// Only the labels and values are used: name and chartType are ignored, so every series is
        /// drawn as columns, whereas System.Web.Helpers.Chart draws the chart type it is given.
        /// </summary>
        public Chart AddSeries(string name, string chartType, IEnumerable xValue, IEnumerable yValues)
        {
            var labels = xValue.Cast<object>().Select(x => x.ToString()).ToList();
            var values = yValues.Cast<object>().Select(Convert.ToDouble).ToList();
            for (int i = 0; i < Math.Min(labels.Count, values.Count); i++)
                columns.Add(new KeyValuePair<string, double>(labels[i], values[i]));
            return this;
        }

        public byte[] GetBytes(string format)
        {
            using (var image = new Bitmap(width, height))
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            using (var stream = new MemoryStream())
            {
                g.Clear(Color.White);
                double max = Math.Max(1, columns.Select(c => c.Value).DefaultIfEmpty(0).Max());
                float slot = (float)width / Math.Max(1, columns.Count), bottom = height - 30;
                for (int i = 0; i < columns.Count; i++)
                {
                    float h = (float)(columns[i].Value / max * (bottom - 30));
                    g.FillRectangle(Brushes.SteelBlue, i * slot + slot / 4, bottom - h, slot / 2, h);
                    g.DrawString(columns[i].Value.ToString(), font, Brushes.Black, i * slot + slot / 4, bottom - h - 16);
                    g.DrawString(columns[i].Key, font, Brushes.Black, i * slot + 4, bottom + 6);
                }
                image.Save(stream, format == "png" ? ImageFormat.Png : ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
