/*
 * Checks how DjinConnectionStringHelper turns the host connection string into an Entity Framework
 * one. Each test writes MDB_DST_BRDRW, the variable MdbEngine.GetDbConnectionString reads for
 * DST_BRDRW, and then calls the helper, so every test depends on that process-wide variable.
 */
using System;
using DJinUtils.Helpers;
using Xunit;

namespace DJinUtils.Tests
{
    public class DjinConnectionStringHelperTests
    {
        private static bool TryGet(string hostConnectionString, out string result)
        {
            Environment.SetEnvironmentVariable("MDB_DST_BRDRW", hostConnectionString);
            return DjinConnectionStringHelper.TryGetEFConnectionString(out result);
        }

        [Fact]
        public void FullHostStringGivesEFStringWithValuesInTheirCase()
        {
            // Keys match whatever their case: SERVER becomes data source and Pwd becomes Password,
            // while Provider is dropped and values keep their case.
            Assert.True(TryGet("Provider=SQLOLEDB;SERVER=Db1;Database=Air;User Id=Sa;Pwd=SeCret;TRUSTED_CONNECTION=No", out var result));
            Assert.Equal(
                "metadata=res://*/Contexts.BroadcastDbContext.csdl|res://*/Contexts.BroadcastDbContext.ssdl|res://*/Contexts.BroadcastDbContext.msl;" +
                "provider=System.Data.SqlClient;provider connection string=\"data source=Db1;initial catalog=Air;User ID=Sa;Password=SeCret;" +
                "Trusted_Connection=No;MultipleActiveResultSets=True;App=EntityFramework\"", result);
        }

        [Fact]
        public void ValueContainingEqualsSignStaysWhole()
        {
            // The value is split only at the first '=', so se=cret== survives whole.
            Assert.True(TryGet("Server=db1;Database=air;User ID=sa;PWD=se=cret==;Trusted_Connection=no", out var result));
            Assert.Contains(";Password=se=cret==;Trusted_Connection=no;", result);
        }

        [Fact]
        public void HostStringLackingAKeyGivesFalse()
        {
            Assert.False(TryGet("Server=db1;Database=air;User ID=sa;Trusted_Connection=no", out var result));
            Assert.Null(result);
        }

        [Fact]
        public void UnsetSettingGivesTrueWithNullResult()
        {
            // Null removes the variable, so this covers an unset setting.
            Assert.True(TryGet(null, out var result));
            Assert.Null(result);
        }
    }
}
