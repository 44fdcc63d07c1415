// Stands in for Prism.Forms (not the real library). The shared code imports Prism.Commands
// (FilterRefinementPage.xaml.cs) but uses no type from it; C# only imports a namespace that
// holds a type, so this empty class keeps the namespace.
namespace Prism.Commands
{
	internal static class Commands
	{
	}
}
