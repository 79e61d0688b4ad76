/*
 * Hands the framework a freshly built remosaic block module on each GetModule call.
 */
using ChromatixFramework;

namespace XCFARemosaic
{
    public class EntryPoint
    {
        public EntryPoint() { }

        public IChromatixModule GetModule()
        {
            return new XCFARemosaicBlock();
        }
    }
}
