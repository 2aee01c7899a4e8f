using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.GSA
{
}
