/*
 * Links the block's framework module to its region data. The version numbers and the trigger root
 * are read from Module on every access. SetCurrentTriggerParameter forwards a trigger, together
 * with those values, to the data layer. ReMapModuleDataID and SyncModuleDataToParameter reconcile
 * the stored regions with the module's current trigger list, the first keyed by trigger index and
 * the second by ID.
 */
using System;
using ChromatixFramework;
using Utilities;
using ChromatixCommon;
using System.Reflection;
using System.Collections.Generic;

namespace XCFARemosaic
{
    public class XCFARemosaicModel:ChromatixModel
    {
        protected XCFARemosaicData m_data;
        public XCFARemosaicModel()
        {
            m_data = new XCFARemosaicData();
        }

        ~XCFARemosaicModel()
        {
        }

        public override void OnDestroy()
        {
            Cleanup();
        }

        /// <summary>
        /// Dropping m_data is not final: the Data getter creates a fresh, empty XCFARemosaicData on
        /// its next access.
        /// </summary>
        public void Cleanup()
        {
            m_data = null;
        }

        public override void OnCreate()
        {
        }

        public UInt16 Major
        {
            get { return Module.GetMajorVersion(); }
        }

        public UInt16 Minor
        {
            get { return Module.GetMinorVersion(); }
        }

        public UInt16 Patch
        {
            get { return Module.GetPatchVersion(); }
        }

        public void SetCurrentTriggerParameter(Parameter p)
        {
            // If the trigger or the core parameter is null, nothing is bound and the current
            // region stays as it was.
            if (p != null && TriggerParameterRoot != null)
            {
                Data.SetCurrentTriggerParameter(p, 
		TriggerParameterRoot.ReserveParameter, 
		Module.ModuleParameter,
		Major, Minor, Patch);
            }
        }

        public Parameter TriggerParameterRoot
        {
            get { return Module.ModuleParameter.CoreParameter; }
        }

        public XCFARemosaicData Data
        {
            get
            {
                if (m_data == null) m_data = new XCFARemosaicData();
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }
        /// <summary>
        /// Matches stored regions by trigger index and overwrites their ID with the trigger's
        /// current one; triggers with no match get a new region. For example, a stored region with
        /// RegionIdx 1 and ID 40, matched by a trigger with index 1 and ID 55, ends with ID 55.
        /// </summary>
        public void ReMapModuleDataID()
        {
            Parameter[] triggerParameters = Module.ModuleParameter.TriggerRegions;
            RegionData regionData = null;
            foreach (Parameter trigger in triggerParameters)
            {
                regionData = Data.GetRegionData((uint)trigger.TriggerIndex);
                if (regionData != null)
                {
                    regionData.ID = trigger.ID;
                }
                else
                {
                    SetCurrentTriggerParameter(trigger);
                }
            }
        }

        /// <summary>
        /// Works the opposite way to ReMapModuleDataID: it matches by ID and refreshes RegionIdx,
        /// binds unmatched triggers, then drops every region whose ID no trigger carries.
        /// </summary>
        public void SyncModuleDataToParameter()
        {
            Parameter[] triggerParameters = Module.ModuleParameter.TriggerRegions;
            RegionData regionData = null;
            foreach (Parameter trigger in triggerParameters)
            {
                regionData = Data.GetRegionData(trigger);
                if (regionData != null)
                {
                    regionData.RegionIdx = trigger.TriggerIndex;
                }
                else
                {
                    SetCurrentTriggerParameter(trigger);
                }
            }

            List<RegionData> RegionDataList = Data.RegionDataList;
            // Iterating backwards means RemoveAt never shifts an entry that has not been checked
            // yet.
            for (int i = RegionDataList.Count - 1; i >= 0; i--)
            {
                bool bExist = Array.Exists(triggerParameters, element => element.ID == RegionDataList[i].ID);
                if (bExist == false)
                {
                    RegionDataList.RemoveAt(i);
                }
            }

            StatusManager.Log("Ended SyncModuleDataToParameter.");
            Data.DebugRegionDataList();
        }
    }
}
