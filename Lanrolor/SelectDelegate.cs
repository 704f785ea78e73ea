namespace Lanrolor
{
    /// <summary>
    /// The Select form hands the residual shapefile and the chosen kriging settings back to FormMain.
    /// </summary>
    public delegate void SelectDelegate(MapWinGIS.Shapefile sf, SimulationEntity se);
}
