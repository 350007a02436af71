// java.net: the Java port's namespace (its classes come with their callers)
namespace java.net { }
