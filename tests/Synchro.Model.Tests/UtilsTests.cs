/*
 * Pins the mandate type chosen from a path: Shared under /Volumes, Local elsewhere. A null path
 * throws a plain Exception with a fixed message.
 */
using System;
using Obretec.Synchro.Model;
using Quanotra.Synchro.Model;
using Xunit;

namespace Synchro.Model.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void PathUnderVolumesIsSharedAndOthersLocal()
        {
            Assert.Equal(MandateType.Shared, Utils.EvaluateMandateType("/Volumes/Share/Compta.cre"));
            Assert.Equal(MandateType.Local, Utils.EvaluateMandateType("/home/user/Compta.cre"));
        }

        [Fact]
        public void NullPathThrows()
        {
            // Assert.Throws matches the exact type, so a subclass of Exception would fail this
            // test.
            Exception e = Assert.Throws<Exception>(() => Utils.EvaluateMandateType(null));
            Assert.Equal("Can't evaluate if network for no path", e.Message);
        }
    }
}
