using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace TelbeNia.Properties;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
[DebuggerNonUserCode]
internal class Resources
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal Resources()
    {
    }

    internal static ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                ResourceManager resourceManager = new System.Resources.ResourceManager("TelbeNia.Properties.Resources", typeof(Resources).Assembly);
                resourceMan = resourceManager;
            }
            return resourceMan;
        }
    }

    internal static System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    internal static string registrykey
    {
        get
        {
            return ResourceManager.GetString("registrykey", resourceCulture);
        }
    }

    internal static string Usage
    {
        get
        {
            return ResourceManager.GetString("Usage", resourceCulture);
        }
    }
}
