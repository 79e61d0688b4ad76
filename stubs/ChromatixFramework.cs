// Stands in for the host program: the ChromatixFramework types that the module calls.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ChromatixCommon;
using ChromatixFramework.Service;

namespace ChromatixFramework
{
    public interface IChromatixModule
    {
    }

    public interface ISessionService : IValueStore
    {
    }

    public class ChromatixView
    {
    }

    public class ViewInfo
    {
        public ViewInfo(string name, string shortName, ViewType type, ImageSource image, bool onVideo, bool visible, string info, bool option)
        {
        }
    }

    public enum ViewType { Primary }
    public enum ImageDataFormat { RawRGB_BMMBCC }
    public enum ModuleType { Crucial }
    public enum ISPBlockID { ISPBlockID_RawRGB_rgbwRemoisac }
    public enum ISPBlockFunction { Default_Function }

    [Flags]
    public enum ISPBlockCallbackFlag
    {
        OnSessionLoaded = 1,
        OnSessionSaved = 2,
        UpdateParameters = 4,
        UpdateUI = 8
    }

    /// <summary>
    /// A module's model; Setup gives it its module, Init starts it.
    /// </summary>
    public class ChromatixModel
    {
        public ISPBlockModule Module { get; internal set; }

        public void Init()
        {
            OnCreate();
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    /// <summary>
    /// Base of an ISP block. The host hands in ModuleParameter, DataVersion and the
    /// project store behind Service.ChromatixMain.Project.
    /// </summary>
    public abstract class ISPBlockModule : IChromatixModule
    {
        protected ChromatixModel m_model;

        public ChromatixModel Model { get { return m_model; } }
        public string ModuleName { get; private set; }
        public int InputBpp { get; set; }
        public int OutputBpp { get; set; }
        public int CallbackMask { get; set; }
        public Parameter ModuleParameter { get; set; }
        public Version DataVersion { get; set; }
        public ChromatixServices Service { get; } = new ChromatixServices();

        /// <summary>
        /// Keeps the registered name and model; the stand-in does not use the other arguments.
        /// </summary>
        protected void Setup(ModuleType type, string name, string[] moduleID, ISPBlockID blockID, ISPBlockFunction function,
            ImageDataFormat inputFormat, ImageDataFormat outputFormat, bool option1, bool option2, bool option3,
            ChromatixModel model, ViewInfo[] views, string shortName)
        {
            ModuleName = name;
            m_model = model;
            model.Module = this;
        }

        public UInt16 GetMajorVersion() { return (UInt16)DataVersion.Major; }
        public UInt16 GetMinorVersion() { return (UInt16)DataVersion.Minor; }
        public UInt16 GetPatchVersion() { return (UInt16)DataVersion.Build; }

        public virtual void Init()
        {
        }

        public virtual void OnSessionSaved(ISessionService service)
        {
        }

        public virtual bool CalibrateRegion(Parameter region, XMLValue calibrationData, IProgress progress)
        {
            return false;
        }

        public virtual ChromatixView OnGetView(int index)
        {
            return null;
        }
    }
}

namespace ChromatixFramework.Service
{
    public class ChromatixServices
    {
        public ChromatixMain ChromatixMain { get; } = new ChromatixMain();
    }

    public class ChromatixMain
    {
        public ISessionService Project { get; } = new SessionStore();
    }

    /// <summary>
    /// In-memory project store: keeps each value under all five keys and returns the given
    /// default for a key it does not hold.
    /// </summary>
    public class SessionStore : ISessionService
    {
        private readonly Dictionary<(string, string, string, string, string), object> m_values =
            new Dictionary<(string, string, string, string, string), object>();

        public void SetValue<T>(string scope, string owner, string moduleName, string setName, string key, T value)
        {
            m_values[(scope, owner, moduleName, setName, key)] = value;
        }

        public T GetValue<T>(string scope, string owner, string moduleName, string setName, string key, T defaultValue)
        {
            object value;
            return m_values.TryGetValue((scope, owner, moduleName, setName, key), out value) ? (T)value : defaultValue;
        }
    }
}
