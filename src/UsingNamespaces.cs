// Namespaces that files name in `using` lines; nothing from them is used.
namespace DorvaRo.CommandLINE { }
namespace socialLib { }
namespace aswangapocalypse.MetricsEvent { }
