// using で名指しされるが、中の型は何も使われない名前空間 (名前空間があれば using が通る)
namespace bririlin.common.template.form { }
namespace bririlin.unity.cross.os { }
namespace java.net { }
namespace java.security { }
