/*
 * Plain x and y of a curve point. Unlike the other models it raises no change events, so bindings
 * miss later edits.
 */
namespace PipeGallery.Model
{
    /// <summary>
    /// 曲线上的一个点
    /// </summary>
    public class PointInfo
    {
        private double _xValue;
        public double XValue
        {
            get { return _xValue; }
            set { _xValue = value; }
        }

        private double _yValue;
        public double YValue
        {
            get { return _yValue; }
            set { _yValue = value; }
        }
    }
}
