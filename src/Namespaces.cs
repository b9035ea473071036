// Namespaces that the site's files import but that nothing fills.
namespace Common { }
namespace MESWebSite.WebDAL { }
namespace MESClassLibrary.Class { }
namespace MESClassLibrary.BLL.Excel { }
namespace MESClassLibrary.Common { }
namespace MESClassLibrary.BLL.Plastic { }
namespace MESClassLibrary.Model.Keep { }
namespace MESClassLibrary.BLL.ZP { }
