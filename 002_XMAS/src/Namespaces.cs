// Namespaces that are named only in using lines; nothing is taken from them.
namespace XMAS.Util { }
namespace XMAS.Util.CollectionsAPI { }
namespace XMAS.NetworkAPI { }
namespace XMAS.Plugins { }
namespace XMAS.DatabaseAPI { }
namespace XMAS.display { }
namespace XMAS.PersistentDBTools { }
namespace DataProvider { }
