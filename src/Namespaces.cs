// Namespaces that files name in a using directive but that supply no type of their own.
// Declaring them empty lets those using directives compile.

namespace backend { }
namespace GalveDex.Config { }
namespace GalveDex.Drawing { }
namespace GalveDex.Events { }
namespace GalveDex.FileFormat { }
namespace GalveDex.Interfaces { }
namespace GalveDex.Core.Attributes { }
namespace GalveDex.Core.Editors { }
namespace GalveDex.Core.Interfaces { }
namespace GalveDex.Core.Structures { }
namespace GalveDex.GUI.Common.Base { }
namespace GalveDex.GUI.Controls.TextBoxes { }
namespace GalveDex.GUI.Editors.BasicEditors.NumericField { }
namespace GalveDex.GUI.Forms { }
namespace GalveDex.XML.Conversion { }
namespace GalveDex.XML.LX20 { }
namespace GalveDex.XML.Structure.Code.SVG { }
namespace GalveDex.XML.Structure.Code.XSD { }
namespace GalveDex.XML.Structure.Enums { }
namespace GalveDex.XML.Structure.Objects { }
namespace GalveDex.XML.Structure.Others { }
namespace GalveDex.XML.Structure.Reader { }
namespace GalveDex.XML.Structure.Writer { }
namespace GalveDex.XML.Visitors.Base { }
