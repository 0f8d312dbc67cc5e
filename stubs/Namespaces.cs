// Stand-ins for namespaces that scripts import and take nothing from: WellFired (LoadZombie),
// Stores (ShopMenu) and AssemblyCSharp (WeaponManager). Each holds one empty internal class only
// so that the namespace exists for the scripts' using lines.
namespace WellFired
{
	internal static class Namespace { }
}

namespace Stores
{
	internal static class Namespace { }
}

namespace AssemblyCSharp
{
	internal static class Namespace { }
}
