// Stands in for the host program: the ChromatixCommon types that the module calls.
using System;
using System.Collections.Generic;

namespace ChromatixCommon
{
    /// <summary>
    /// A named node of the host's parameter tree; a leaf holds a value.
    /// </summary>
    public class Parameter
    {
        private readonly List<Parameter> m_children;

        public Parameter(string name, params Parameter[] children)
        {
            Name = name;
            m_children = new List<Parameter>(children);
        }

        public string Name { get; private set; }
        public object Value { get; set; }
        public uint ID { get; set; }
        public int TriggerIndex { get; set; }
        public Parameter[] TriggerRegions { get; set; }
        public Parameter CoreParameter { get; set; }
        public Parameter ReserveParameter { get; set; }

        /// <summary>
        /// The first child with that name, or null.
        /// </summary>
        public Parameter FindChild(string name)
        {
            return m_children.Find(child => child.Name == name);
        }
    }

    public class ParameterBase
    {
    }

    public class XMLValue
    {
    }

    public class ChromatixImage
    {
    }

    /// <summary>
    /// Values kept per module, set and key; the module passes null for the first two arguments.
    /// </summary>
    public interface IValueStore
    {
        void SetValue<T>(string scope, string owner, string moduleName, string setName, string key, T value);
        T GetValue<T>(string scope, string owner, string moduleName, string setName, string key, T defaultValue);
    }

    public enum IProgressMessageType
    {
        Error
    }

    public interface IProgress
    {
        void UpdateProgress(string message, IProgressMessageType type);
    }

    public static class StatusManager
    {
        public static void Log(string message)
        {
            Console.WriteLine(message);
        }
    }
}
