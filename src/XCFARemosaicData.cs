/*
 * Keeps per-region tuning state for the remosaic module and persists it in the session store.
 * RegionData holds one trigger region's white-balance gains, colour coefficients, black level and
 * its version-specific parameter wrapper. XCFARemosaicData holds a list of these plus a current
 * entry. Regions are matched to framework triggers by ID: SetCurrentTriggerParameter reuses a
 * match, or creates and appends a new entry, before it builds the wrapper. Session data is
 * flattened into keys, with a count and a current index under the XCFARemosaicData set and each
 * region's fields under a set named by its list position.
 */
using ChromatixCommon;
using System;
using System.Collections.Generic;
using System.Windows;
using ChromatixFramework;
using System.ComponentModel;

namespace XCFARemosaic
{
    /// <summary>
    /// One trigger region's state: ID ties it to a framework trigger parameter, while RegionIdx
    /// holds that trigger's index for the lookup by index.
    /// </summary>
    public class RegionData
    {
        protected ChromatixImage m_Image;
        protected ParameterBase m_ParameterBase;
        protected Parameter m_RegionParameter;
        /// <summary>
        /// ID lookups, the current-index search in SaveSession and the pruning in
        /// SyncModuleDataToParameter all compare on this value.
        /// </summary>
        protected uint m_ID;
        private int m_RegionIdx = 0;
        protected Window m_DataWindow;
        protected float m_WBGainR;
        protected float m_WBGainG;
        protected float m_WBGainB;
        protected float m_coeff_R;
        protected float m_coeff_G;
        protected float m_coeff_B;
        /// <summary>
        /// The AWB values have accessors but are neither saved nor restored, so a region rebuilt by
        /// RestoreSession has them at zero.
        /// </summary>
        protected float m_AWB_R;
        protected float m_AWB_G;
        protected float m_AWB_B;
        protected int m_blacklevel;

        public RegionData()
        {
            m_Image = null;
            m_ParameterBase = null;
            m_DataWindow = null;
            m_ID = 0;
            m_RegionIdx = 0;
        }

        ~RegionData()
        {
            m_DataWindow = null;
        }
	
        /// <summary>
        /// Writes nine fields under setName; XCFARemosaicData.SaveSession passes the region's list
        /// position as setName, for example "0" for the first region.
        /// </summary>
        public void SaveSession(IValueStore session, string moduleName, string setName)
        {
	    session.SetValue<int>(null,null,moduleName,setName,"m_RegionIdx",m_RegionIdx);
            session.SetValue<uint>(null,null,moduleName,setName,"m_ID",m_ID);
	    session.SetValue<float>(null,null,moduleName,setName,"m_WBGainR",m_WBGainR);
	    session.SetValue<float>(null,null,moduleName,setName,"m_WBGainG",m_WBGainG);
	    session.SetValue<float>(null,null,moduleName,setName,"m_WBGainB",m_WBGainB);
	    session.SetValue<float>(null,null,moduleName,setName,"m_coeff_R",m_coeff_R);
	    session.SetValue<float>(null,null,moduleName,setName,"m_coeff_G",m_coeff_G);
	    session.SetValue<float>(null,null,moduleName,setName,"m_coeff_B",m_coeff_B);
	    session.SetValue<int>(null,null,moduleName,setName,"m_blacklevel",m_blacklevel);
	}

        /// <summary>
        /// The key names must match those in SaveSession exactly, or a saved value will not be
        /// found on restore.
        /// </summary>
        public void RestoreSession(IValueStore session, string moduleName, string setName)
        {
	    m_RegionIdx = session.GetValue<int>(null,null,moduleName,setName,"m_RegionIdx",m_RegionIdx);
	    m_ID = session.GetValue<uint>(null,null,moduleName,setName,"m_ID",m_ID);
	    m_WBGainR = session.GetValue<float>(null,null,moduleName,setName,"m_WBGainR",m_WBGainR);	    
	    m_WBGainG = session.GetValue<float>(null,null,moduleName,setName,"m_WBGainG",m_WBGainG);
	    m_WBGainB = session.GetValue<float>(null,null,moduleName,setName,"m_WBGainB",m_WBGainB);
	    m_coeff_R = session.GetValue<float>(null,null,moduleName,setName,"m_coeff_R",m_coeff_R);
	    m_coeff_G = session.GetValue<float>(null,null,moduleName,setName,"m_coeff_G",m_coeff_G);
	    m_coeff_B = session.GetValue<float>(null,null,moduleName,setName,"m_coeff_B",m_coeff_B);
	    m_blacklevel = session.GetValue<int>(null,null,moduleName,setName,"m_blacklevel",m_blacklevel);
	}

        /// <summary>
        /// Logs only RegionIdx and ID; gains, coefficients and black level are not printed.
        /// </summary>
        public void PrintDebugInfo()
        {
            StatusManager.Log("XCFARemosaic, PrintDebugInfo.");
            String strOut = String.Format("{0} = {1}, {2} = {3}",
           "m_RegionIdx", m_RegionIdx,
           "m_ID", m_ID);
            StatusManager.Log(strOut);
            StatusManager.Log(strOut);
        }

        /// <summary>
        /// A null p leaves everything unchanged. Otherwise p is stored, and the wrapper is built
        /// only for version 2.0.1. Any other version throws NotImplementedException, and nothing
        /// here or in XCFARemosaicData and the model catches it.
        /// </summary>
        public void SetCurrentTriggerParameter(Parameter p, Parameter reserve, Parameter ModuleParameter, int major, int minor, int nPatch)
        {
            if(p != null)
            {
                m_RegionParameter = p;
		if(major == 2 && minor == 0 && nPatch == 1)
	        {
		    m_ParameterBase = new XCFARemosaic_201(p, reserve, ModuleParameter);
		}
		else
		{
		    throw new System.NotImplementedException();
		}
	    }
        }

        public float WBGainR
        {
            get { return m_WBGainR; }
            set { m_WBGainR = value; }
        }
	
        public float WBGainG
        {
            get { return m_WBGainG; }
            set { m_WBGainG = value; }
        }

        public float WBGainB
        {
            get { return m_WBGainB; }
            set { m_WBGainB = value; }
        }

        public float CoeffR
        {
            get { return m_coeff_R; }
            set { m_coeff_R = value; }
        }
	
        public float CoeffG
        {
            get { return m_coeff_G; }
            set { m_coeff_G = value; }
        }

        public float CoeffB
        {
            get { return m_coeff_B; }
            set { m_coeff_B = value; }
        }

        public float AWBR
        {
            get { return m_AWB_R; }
            set { m_AWB_R = value; }
        }

        public float AWBB
        {
            get { return m_AWB_B; }
            set { m_AWB_B = value; }
        }

        public float AWBG
        {
            get { return m_AWB_G; }
            set { m_AWB_G = value; }
        }
	
        public int BlackLevel
        {
            get { return m_blacklevel; }
            set { m_blacklevel = value; }
        }
	
        public ChromatixImage Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        public ParameterBase ParameterBase
        {
            get { return m_ParameterBase; }
            set { m_ParameterBase = value; }
        }

        public Parameter RegionParameter
        {
            get { return m_RegionParameter; }
            set { m_RegionParameter = value; }
        }

        public uint ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public int RegionIdx
        {
            get { return m_RegionIdx; }
            set { m_RegionIdx = value; }
        }

        public Window DataWindow
        {
            get { return m_DataWindow; }
            set { m_DataWindow = value; }
        }
    }
	
    /// <summary>
    /// Owns the region list and the current region. The list is what gets persisted, while the
    /// current region is tracked by reference and saved only as a position in the list.
    /// </summary>
    public class XCFARemosaicData : INotifyPropertyChanged
    {
        protected List<RegionData> m_RegionDataList;
        protected RegionData m_RegionData;
        
        public XCFARemosaicData()
        {
            // The initial current region is a standalone RegionData that is not in the list, until
            // a trigger binds a real one.
            m_RegionData = new RegionData();
            m_RegionDataList = new List<RegionData>();
        }
	        ~XCFARemosaicData()
        {
            for (int i = 0; i < m_RegionDataList.Count; i++)
            {
                m_RegionDataList[i] = null;
            }
            m_RegionDataList = null;            
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first keeps the null check and the call on the same
            // handler set, even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
	/// <summary>
	/// The region becomes current before its wrapper is built, so a version exception still leaves
	/// a newly created region in the list and current.
	/// </summary>
	public void SetCurrentTriggerParameter(Parameter p, Parameter reserve, Parameter ModuleParameter, int nMajor, int nMinor, int nPatch)
        {
            if (p != null)
            {
                RegionData regionData = GetRegionData(p);
                if (regionData == null)
                {
                    regionData = CreateRegionData(p);
                    if (regionData == null) return;
                }
                m_RegionData = regionData;
                m_RegionData.SetCurrentTriggerParameter(p, reserve, ModuleParameter, nMajor, nMinor, nPatch);
            }
        }
	/// <summary>
	/// This also sets m_RegionData, so calling it changes the current region even when a match
	/// already exists. New regions take their ID and RegionIdx from p: a trigger with ID 7 and
	/// TriggerIndex 2 appends an entry with RegionIdx 2 and ID 7 at the end of the list.
	/// </summary>
	public RegionData CreateRegionData(Parameter p)
        {
            m_RegionData = GetRegionData(p);
            if (m_RegionData == null)
            {
                m_RegionData = new RegionData();
                m_RegionData.ID = p.ID;
                m_RegionData.RegionIdx = p.TriggerIndex;
                m_RegionDataList.Add(m_RegionData);
                StatusManager.Log("Created new region: " + m_RegionData.RegionIdx +
                    ", ID = " + m_RegionData.ID);
            }
            return m_RegionData;
        }

        /// <summary>
        /// A linear search that returns the first region with a matching ID, so later duplicates
        /// are never found. p must be non-null whenever the list has entries, and every hit is
        /// logged.
        /// </summary>
        public RegionData GetRegionData(Parameter p)
        {
            if (m_RegionDataList != null)
            {
                foreach (RegionData regionData in m_RegionDataList)
                {
                    if (regionData.ID == p.ID)
                    {
                        StatusManager.Log("GetRegionData, Found: regionData = " + regionData.RegionIdx + " , ID = " + regionData.ID);
                        regionData.PrintDebugInfo();
                        return regionData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on trigger index instead of ID; the model's ReMapModuleDataID uses this when
        /// trigger IDs may have changed.
        /// </summary>
        public RegionData GetRegionData(uint RegionIdx)
        {
            if (m_RegionDataList != null)
            {
                foreach (RegionData regionData in m_RegionDataList)
                {
                    if (regionData.RegionIdx == RegionIdx)
                    {
                        StatusManager.Log("GetRegionData, Found: regionData = " + regionData.RegionIdx + " , ID = " + regionData.ID);
                        regionData.PrintDebugInfo();
                        return regionData;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The setter replaces the current region without adding it to the list.
        /// </summary>
        public RegionData RegionData
        {
            get { return m_RegionData; }
            set { m_RegionData = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy; SyncModuleDataToParameter removes entries through
        /// this reference.
        /// </summary>
        public List<RegionData> RegionDataList
        {
            get { return m_RegionDataList; }
        }
	
    	public void SaveSession(IValueStore session, string moduleName)
        {
            // The index stays -1 when no list entry's ID matches the current region. With IDs [5,
            // 9] and a current ID of 9 the saved index is 1, and if IDs repeat the last match
            // wins.
            int currentIdx = -1;
            session.SetValue<int>(null, null, moduleName, "XCFARemosaicData", "RegionCount", m_RegionDataList.Count);
            for (int i = 0; i < m_RegionDataList.Count; i++)
            {
                m_RegionDataList[i].SaveSession(session, moduleName, i.ToString());
                if (m_RegionData != null && m_RegionData.ID == m_RegionDataList[i].ID)
                {
                    currentIdx = i;
                }
            }
            session.SetValue<int>(null, null, moduleName, "XCFARemosaicData", "CurrentIdx", currentIdx);

            DebugRegionDataList();
        }

        public void RestoreSession(IValueStore session, string moduleName)
        {
            int regionCount = session.GetValue<int>(null, null, moduleName, "XCFARemosaicData", "RegionCount", 0);
            // Clearing first makes a restore replace the existing regions instead of appending to
            // them.
            m_RegionDataList.Clear();
            for (int i = 0; i < regionCount; i++)
            {
                RegionData regionData = new RegionData();
                m_RegionDataList.Add(regionData);
                regionData.RestoreSession(session, moduleName, i.ToString());
            }
            int currentIdx = session.GetValue<int>(null, null, moduleName, "XCFARemosaicData", "CurrentIdx", -1);
            // A -1 or out-of-range index keeps the previous current region, which may not be in
            // the rebuilt list.
            if (currentIdx >= 0 && currentIdx < regionCount)
            {
                m_RegionData = m_RegionDataList[currentIdx];
            }
            
            DebugRegionDataList();
        }

        public void DebugRegionDataList()
        {
            StatusManager.Log("RegionDataList summary.\r\n");
            if (m_RegionDataList != null)
            {
                    StatusManager.Log("RegionDataList, count = " + m_RegionDataList.Count);
                    
                foreach (RegionData regionData in m_RegionDataList)
                {
                    regionData.PrintDebugInfo();
                }
            }
        }
    }
}
