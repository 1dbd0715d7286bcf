// Stand-ins for packages that the scripts name in `using` lines but of which they use no type: empty
// namespaces, so that those lines compile.
namespace UnityEngine.Advertisements { }
namespace UnityStandardAssets.CrossPlatformInput { }
namespace UnityStandardAssets.Characters.ThirdPerson { }
namespace ObjectPlacementAndLevitation { }
namespace DarkArtsStudios.ScreenshotCreator { }
