namespace bririlin.unity.app { }
