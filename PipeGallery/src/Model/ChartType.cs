/*
 * Enumerates three view kinds, implicitly numbered 0, 1 and 2 in declaration order.
 */
namespace PipeGallery.Model
{
    public enum ChartType
    {
        HomePageView,
        AuditionView,
        FilterView
    }
}
