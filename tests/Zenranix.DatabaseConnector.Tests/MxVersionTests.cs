/*
 * Checks that CheckRuntimeModuleCompatibility compares a version with 5.3.0 numerically part by
 * part, so 5.10.0 counts as newer though it sorts lower as text, and that it rejects versions
 * without three parts.
 */
using System;
using Xunit;
using Zenranix.DatabaseConnector.BuildExtension.Utilities;

namespace Zenranix.DatabaseConnector.Tests
{
    public class MxVersionTests
    {
        [Fact]
        public void ModuleVersionIsComparedWithTheMinimumAndMalformedVersionsAreRefused()
        {
            Assert.True(MxVersion.CheckRuntimeModuleCompatibility("5.2.9") < 0);
            Assert.Equal(0, MxVersion.CheckRuntimeModuleCompatibility("5.3.0"));
            Assert.True(MxVersion.CheckRuntimeModuleCompatibility("5.10.0") > 0);

            var exception = Assert.Throws<ArgumentException>(() => MxVersion.CheckRuntimeModuleCompatibility("5.3"));
            Assert.Equal("The version must have the form major.minor.patch.", exception.Message);
        }
    }
}
