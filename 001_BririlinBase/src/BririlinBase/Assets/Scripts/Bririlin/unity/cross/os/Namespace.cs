// bririlin.unity.cross.os: imported by Language.cs (nothing from it is used)
namespace bririlin.unity.cross.os { }
