/*
 * Data objects for drawn annotations, marked for generated interop with ANSI strings: a list of
 * entries, each with a tool, two points and two colours.
 */
using CodeGeneration;
using Newtonsoft.Json;
using SnagitCommonDotNet;
using System.Collections.Generic;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    [GenerateInteropDataObject(StringType.Ansi)]
    public class ScreenDrawAnnotations
    {
        public List<ScreenDrawAnnotationInfo> Annotations { get; set; } = new List<ScreenDrawAnnotationInfo>();
    }

    [GenerateInteropDataObject(StringType.Ansi)]
    public class ScreenDrawAnnotationInfo
    {
        public ScreenDrawTool Tool { get; set; }
        /// <summary>
        /// X1,Y1 is where the drag began and X2,Y2 is where it ended, in canvas coordinates.
        /// </summary>
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
        public InteropColor Foreground { get; set; }
        public InteropColor Background { get; set; }
    }
}
