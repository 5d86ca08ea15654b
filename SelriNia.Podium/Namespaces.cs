// Namespaces that the files name in their using lines and that nothing is used from.
namespace SelriNia.Analysis {}
namespace SelriNia.Circuit.Mapping {}
namespace SelriNia.Network {}
namespace SelriNia.Reporting {}
namespace SelriNia.Utilities {}
namespace SelriNia.Utility {}
namespace SelriNia.Podium.GraphFormat {}
namespace SelriNia.Podium.LogFileFormat {}
