using System.Reflection;
using System.Resources;

namespace DRAVEVIO.Robotics.Paint.Resources
{
    /// <summary>
    /// The strings that ship with a plug-in's assembly (Strings.restext)
    /// </summary>
    public class Resources
    {
        private readonly ResourceManager _resourceManager;

        public Resources(Assembly assembly)
        {
            this._resourceManager = new ResourceManager("DRAVEVIO.Robotics.Paint.Resources.Strings", assembly);
        }

        public string GetString(string name)
        {
            return this._resourceManager.GetString(name);
        }
    }
}
