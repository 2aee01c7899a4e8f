using System.Collections.Generic;
using ZenviNia.Structure.SpaceGass;
using Xunit;

namespace ZenviNia.Tests
{
    public class SpaceGassTextTests
    {
        [Fact]
        public void SubFilterValueListExpandsAndRetracts()
        {
            List<int> ids = SGSubFilter.GetIdsFromValueList("1,3-5,9-20", 10);
            Assert.Equal(new List<int> { 1, 3, 4, 5, 9, 10 }, ids);
            Assert.Equal("1,3-5,9-10", SGSubFilter.retractList(new List<int> { 10, 9, 5, 4, 3, 1 }));
        }
    }
}
