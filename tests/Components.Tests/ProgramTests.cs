/*
 * Runs the library's entry point with the console captured and checks the printed lines, then
 * exercises the company, department and employee containers and the number and telephone helpers.
 * Output is compared only after carriage returns are removed, so the patterns hold for either
 * line-ending style.
 */
using System;
using System.IO;
using Components.Basic;
using Components.Business;
using Xunit;

namespace Components.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Main_PrintsTheUncancelledInvoicesInStyleOneAndReportsEachOutcome()
        {
            StringWriter output = new StringWriter();
            // The original writer is kept so the finally block can put it back even if the entry
            // point throws; otherwise later tests would write into this discarded StringWriter.
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The entry point is static, so the target is null, and it is passed no arguments,
                // which only matches a parameterless Main.
                typeof(Invoice).Assembly.EntryPoint.Invoke(null, null);
            }
            finally
            {
                Console.SetOut(console);
            }
            string text = output.ToString().Replace("\r", "");
            // With (?m), ^ matches at each line start: a line starting with a digit and ending in
            // a tab and ABC must be followed directly by ABC with its success text.
            Assert.Matches(@"(?m)^\d.*\tABC\nABC打印成功", text);
            Assert.Matches(@"(?m)^\d.*\tEVVETIA\nEVVETIA打印成功", text);
            // 123 is reported with the failure text, and the next assertion checks it never
            // appears as a printed line of its own.
            Assert.Contains("123打印失败", text);
            Assert.DoesNotMatch(@"(?m)^123$", text);
        }

        [Fact]
        public void Company_HoldsDepartmentsThatHoldEmployees()
        {
            Company company = new Company("Evvetia");
            Department sales = new Department("Sales");
            sales.Add(new Employee("Ann"));
            sales.Add(new Employee("Bob"));
            company.Add(sales);
            company.Add(new Department("Service"));

            Assert.Equal(2, company.DepartmentCount);
            // The first index picks the department and the second picks the employee, in the order
            // they were added, so [0][1] is Bob.
            Assert.Equal(2, company[0].EmployeeCount);
            Assert.Equal("Bob", company[0][1].EmpNm);
            // The setter replaces the department in place, so the count stays at two.
            company[1] = new Department("Stores");
            Assert.Equal("Stores", company[1].Name);
            Assert.Throws<ArgumentOutOfRangeException>(() => company[2]);
        }

        [Fact]
        public void InputHelpers_CheckNumbersAndFormatTelephoneNumbers()
        {
            Assert.True(Evvetia_Fun.IsNumber("12.5"));
            Assert.False(Evvetia_Fun.IsNumber("abc"));
            Assert.Equal("(604)555-0101", Evvetia_Fun.TelNo_Transfer_Format("(604)555-0101"));
            // A dashed ten-digit number gets its first three digits wrapped in parentheses, while
            // one already in that form comes back unchanged.
            Assert.Equal("(123)456-7890", Evvetia_Fun.TelNo_Transfer_Format("123-456-7890"));
        }
    }
}
