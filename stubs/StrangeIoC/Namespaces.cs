// Replacement for StrangeIoC's api, event dispatcher and implicit-binding namespaces: src only imports them
// (`using`) and calls nothing in them, so each holds one empty marker that makes the namespace exist.
namespace strange.extensions.command.api
{
	internal static class Imported { }
}

namespace strange.extensions.injector.api
{
	internal static class Imported { }
}

namespace strange.extensions.mediation.api
{
	internal static class Imported { }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	internal static class Imported { }
}

namespace strange.extensions.implicitBind
{
	internal static class Imported { }
}
