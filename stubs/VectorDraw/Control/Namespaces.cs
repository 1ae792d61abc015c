// Stand-in for VectorDraw Professional (not the real library): namespaces the program imports without using a type from them, and the object-snap tracking flag.
namespace VectorDraw.Professional.Constants { public enum OsnapTrackFlag { None = 0, Polar = 1, Ortho = 2 } }
namespace VectorDraw.Professional.ActionUtility { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.ActionCollection { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.ActionCollectionObjs { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.Command { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.CommandLine { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.vdToolBars { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.PropertyGrid { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.ComponentModel { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.vdData { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.dataModel { static class ControlNamespaceMarker { } }
namespace VectorDraw.Professional.dmUtilities { static class ControlNamespaceMarker { } }
