// Stand-in for the CAD host's add-in interfaces (SpaceClaim.Api.V2.Extensibility).
using System.Xml;

namespace SpaceClaim.Api.V2.Extensibility
{
    public interface IExtensibility
    {
        bool Connect();
        void Disconnect();
    }

    public interface IRibbonExtensibility
    {
        XmlDocument GetCustomUI();
    }

    public interface ICommandExtensibility
    {
        void Initialize();
    }
}
