// ZObjectExt.cs.cs が using するが、何も使わない名前空間。
// 型を持たない名前空間は他のアセンブリからは見えないため、このアセンブリで宣言する。
namespace BririlinLibrary { }
namespace bririlin.types { }
namespace bririlin.unity.m3d4.object3d { }
