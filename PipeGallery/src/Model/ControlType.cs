/*
 * Enumerates control kinds; None is first, so it equals zero, the enum's default value.
 */
namespace PipeGallery.Model
{
    public enum ControlType
    {
        None,
        CurveChart,
        ColumnChart
    }
}
