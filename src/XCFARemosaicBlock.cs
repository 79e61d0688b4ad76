/*
 * Registers the remosaic stage with the framework. The constructor fixes its names, data formats,
 * bit depths, model and single view, then passes them all to Setup. Init restores the stored
 * region data into the model and binds each trigger region to it. OnSessionSaved writes that data
 * back under the same module name. OnGetView builds the one view and sets which framework
 * callbacks the block takes.
 */
using System;
using System.Linq;

using ChromatixCommon;
using ChromatixFramework;
using System.Windows;
using System.Windows.Markup;

namespace XCFARemosaic
{
    public class XCFARemosaicBlock : ISPBlockModule
    {
	public XCFARemosaicBlock()
        {
            string name = "XCFARemosaic";
            string shortName = "XCFARemosaic";
            string[] moduleID = { "xcfaremosaic20" };
            string viewName = "XCFARemosaic";
            string viewShortName = "XCFARemosaic";
            ViewType viewType = ViewType.Primary;
            string viewInfoString = "XCFARemosaic";
            System.Windows.Media.ImageSource viewImage = null;
            bool viewOnVideo = true;
            bool viewVisible = false;
            ImageDataFormat InputDataFormat = ImageDataFormat.RawRGB_BMMBCC;
            ImageDataFormat OutputDataFormat = ImageDataFormat.RawRGB_BMMBCC;

	    // These are the block-level bit depths, 18 each way; XCFARemosaic_201 reports its own
	    // values through GetInputBpp and GetOutputBpp.
	    InputBpp = 18;
	    OutputBpp = 18;
            ChromatixModel model = new XCFARemosaicModel();

            ViewInfo[] views = 
            { 
                // single view
               new ViewInfo(viewName, viewShortName,viewType,viewImage, viewOnVideo,viewVisible, viewInfoString,true)
            };

            // Init and OnSessionSaved later cast the base Model back to XCFARemosaicModel, which
            // relies on the model instance passed in here.
            base.Setup(ModuleType.Crucial, name, moduleID, ISPBlockID.ISPBlockID_RawRGB_rgbwRemoisac, ISPBlockFunction.Default_Function, InputDataFormat, OutputDataFormat, false, false, true, model, views, shortName);
        }

        ~XCFARemosaicBlock()
        {
        }

        /// <summary>
        /// The session is restored first, then each live trigger binds its restored region by ID or
        /// gets a new one, so saved values win over fresh entries.
        /// </summary>
        public override void Init()
        {
            XCFARemosaicModel model = Model as XCFARemosaicModel;
            model.Init(); // this is XCFARemosaic view model
            if (model!=null && model.Data != null) model.Data.RestoreSession(Service.ChromatixMain.Project, ModuleName);
            // need to init all region data in UI.
            Parameter ModuleParameter = base.ModuleParameter;
            if (ModuleParameter != null)
            {
                Parameter[] triggerParameters = ModuleParameter.TriggerRegions;
                foreach (Parameter trigger in triggerParameters)
                {
                    // Each call either reuses the region whose stored ID matches this trigger or
                    // appends a new one, and makes it current, so after the loop the current
                    // region is the last trigger's.
                    model.SetCurrentTriggerParameter(trigger);
                }
            }
            // The base Init runs last, once every region is bound.
            base.Init();
        }

        public override void OnSessionSaved(ISessionService service)
        {
            XCFARemosaicModel model = this.Model as XCFARemosaicModel;
            // Saving uses ModuleName, the same key Init restores from, so a save followed by a
            // load round-trips the region list.
            model.Data.SaveSession(service, ModuleName);
        }

        public override bool CalibrateRegion(ChromatixCommon.Parameter region, ChromatixCommon.XMLValue calibrationData, ChromatixCommon.IProgress progress)
        {
            bool bRet = false;
            try
            {
                XCFARemosaicModel model = m_model as XCFARemosaicModel;
            }
            catch (Exception e)
            {
                // Exceptions are reported through progress rather than rethrown, and the method
                // still returns bRet, which stays false.
                progress.UpdateProgress("Exception: " + e.Message, IProgressMessageType.Error);
            }
            return bRet;
        }
        public override ChromatixView OnGetView(int index)
        {
            XCFARemosaicView view = null;

            // Available from ISPBase - return null if view is not available
            // change ISPBlockCallbackMask based on what callbacks are implemented for your view 
            if (index == (int)ViewIndex.XCFARemosaicView)
            {
                view = new XCFARemosaicView();
                // The mask tells the framework which callbacks this block handles: session load,
                // session save, parameter updates and UI updates.
                CallbackMask = (int)(ISPBlockCallbackFlag.OnSessionLoaded | ISPBlockCallbackFlag.OnSessionSaved | ISPBlockCallbackFlag.UpdateParameters | ISPBlockCallbackFlag.UpdateUI);
            }

            return view;
        }
    }
}
