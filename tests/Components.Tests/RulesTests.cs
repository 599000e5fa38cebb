/*
 * Pins how the data classes report refused or empty results: a duplicate or no-match write gives
 * false, and an empty lookup gives null. It also checks that a provider opened by the caller runs
 * all its statements on one connection.
 */
using Components.Basic;
using Components.Business;
using Interface;
using Xunit;
using static Components.Tests.StandIn;

namespace Components.Tests
{
    /// <summary>
    /// What the data jobs rest on: how a refused or empty statement comes back, and a connection the
    /// caller opened.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void RefusedAndEmptyStatements_ComeBackFalseOrNull()
        {
            IDataProvider ora = Kind_Info.CreateOracleProvider();
            // The second insert reuses the key, and it comes back false instead of throwing.
            Assert.True(Kind_Info.Insert(ora, new Kind_Info { Kind_No = "K-dup" }));
            Assert.False(Kind_Info.Insert(ora, new Kind_Info { Kind_No = "K-dup" }));
            // An update that matches no row returns false.
            Assert.False(Users.Update(new Users("nobody") { EmpNO = "no such", Password = "p" }));
            Assert.Null(Cst_Mast.SelectByCstNo("no such"));
            // A customer with no orders yields null rather than an empty object.
            Assert.Null(Work_M.SelectByTotal(Customer("No Orders").Cst_No));
            Assert.Null(Employee.SelectByEmpno("no such"));
            // This lookup still returns an object, but its cst_mast is null when nothing matched.
            Assert.Null(Cst_Account_D.SelectBy_YUFU_Amount("no such", 1m).cst_mast);
        }

        [Fact]
        public void OpenedProvider_KeepsItsConnectionAcrossStatements()
        {
            IDataProvider provider = Evvetia_Fun.OpenOracleProvider();
            // Passing false to set_config makes the setting last for the whole session, so it can
            // be read back only if the next statement runs on the same connection.
            provider.Sql = "select set_config('components.test', :p0, false)";
            provider.AddParameters(":p0", "kept");
            provider.ExecuteDataTable();
            // With true as the second argument, current_setting returns null instead of failing
            // when the setting is absent. A fresh connection would therefore give null, not kept.
            provider.Sql = "select current_setting('components.test', true) as value";
            Assert.Equal("kept", provider.ExecuteDataTable().Rows[0]["value"]);
        }
    }
}
