namespace Lanrolor
{
    /// <summary>
    /// FormContour hands the chosen number of contour intervals, minimum and maximum to FormMap.
    /// </summary>
    public delegate void ContourDelegate(int contNrInt, double contMin, double contMax);
}
