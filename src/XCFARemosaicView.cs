using ChromatixFramework;

namespace XCFARemosaic
{
    /// <summary>
    /// Positions of the views the block registers.
    /// </summary>
    public enum ViewIndex
    {
        XCFARemosaicView = 0
    }

    /// <summary>
    /// The module's single view.
    /// </summary>
    public class XCFARemosaicView : ChromatixView
    {
        public XCFARemosaicView()
        {
        }
    }
}
