namespace bririlin.unity.data { }
