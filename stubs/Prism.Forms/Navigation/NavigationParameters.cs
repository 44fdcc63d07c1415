// Stands in for Prism.Forms (not the real library): the named values handed from one view model
// to the next (Add, ContainsKey, the indexer and collection initializers).
using System.Collections.Generic;

namespace Prism.Navigation
{
	public class NavigationParameters : Dictionary<string, object>
	{
	}
}
