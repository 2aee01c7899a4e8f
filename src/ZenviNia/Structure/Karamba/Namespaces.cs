// Namespaces that files import although no type of them is used (an empty declaration is enough for a using).
namespace ZenviNia.Structure.Karamba { }
namespace ZenviNia.Utilities { }
namespace ZenviNia.Utility { }
namespace ZenviNia.Structure.Exceptions { }
namespace ZenviNia.Structure.Loads { }
namespace ZenviNia.Structure.Models { }
namespace ZenviNia.Structure.Plates { }
namespace ZenviNia.Structure.Utilities { }
namespace ZenviNia.Structure.GSA.UI { }
namespace ZenviNia.StructuralHidden { }
namespace ZenviNia.SPACEGASS { }
namespace ZenviNia.GH.Params { }
namespace ZenviNia.Engineering { }
namespace dorleTro { }
namespace ggRhinoSPACEGASS { }
