// Stands in for the carrier payment SDK's namespaces payment.purchaseapi and payment.util, which SIM_Manager.cs
// imports without using a type from them: one internal marker type each, so that the namespaces exist.
namespace payment.purchaseapi { internal static class Marker { } }
namespace payment.util { internal static class Marker { } }
