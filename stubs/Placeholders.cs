// Placeholders for namespaces that the app's files import and never use, so that their `using`
// lines compile: one internal type each, standing in for the phone's assemblies of those names.
namespace System.Windows.Ink { internal sealed class Placeholder { } }
namespace System.Windows.Documents { internal sealed class Placeholder { } }
namespace System.Windows.Messaging { internal sealed class Placeholder { } }
namespace System.Windows.Browser { internal sealed class Placeholder { } }
namespace System.Net.Browser { internal sealed class Placeholder { } }
namespace System.ServiceModel { internal sealed class Placeholder { } }
namespace System.Device.Location { internal sealed class Placeholder { } }
namespace Microsoft.Phone.Info { internal sealed class Placeholder { } }
namespace Microsoft.Phone.Notification { internal sealed class Placeholder { } }
namespace Microsoft.Phone.Net.NetworkInformation { internal sealed class Placeholder { } }
namespace Microsoft.Xna.Framework.Media { internal sealed class Placeholder { } }
namespace Microsoft.Xna.Framework.Input.Touch { internal sealed class Placeholder { } }
