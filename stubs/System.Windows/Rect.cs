// Stands in for System.Windows.Rect of WPF (WindowsBase), which does not build or run on Linux:
// a rectangle given by its corner and its size, as the report tables keep their merged regions.
namespace System.Windows
{
    [Serializable]
    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; }

        public double Y { get; }

        public double Width { get; }

        public double Height { get; }
    }
}
