using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// WinForms and GDI+ under Mono are not safe from test classes running side by side: the test
// collections run one after another. The service registry is one per process and its shutdown
// is final: its collection runs last.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Gear.Tests.RegistryLast", "Gear.Tests")]

namespace Gear.Tests
{
	public class RegistryLast : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
		{
			return collections.OrderBy(c => c.DisplayName == "ServiceRegistry").ThenBy(c => c.DisplayName);
		}
	}
}
