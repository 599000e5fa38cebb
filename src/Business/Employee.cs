/*
 * Maps staff records in the employee table. It covers adding a person, changing cost centre,
 * supervisor and rate, marking someone stopped or active again, and reading them back. Every
 * method opens its own provider and reports success only when exactly one row was affected. The
 * single-employee lookups load the whole table and search it in memory.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using Interface;

namespace Components.Business
{
	//员工实体层
	public class Employee:DataEntryBase<Employee>
	{
		/// <summary>
		/// The only shown way to set EmpNm in code, since its setter is private.
		/// </summary>
		public Employee(string Name)
		{
			EmpNm = Name;
		}
		public Employee(DataTable table, int rowIndex)
			: base(table, rowIndex)
		{
		}


		/// <summary>
		/// 员工编号
		/// </summary>
		public string EmpNO { get; set; }

		/// <summary>
		/// 员工姓名
		/// </summary>
		public string EmpNm { get; private set; }

		/// <summary>
		/// 成本中心
		/// </summary>
		public string Cst { get; set; }

		/// <summary>
		/// 上司
		/// </summary>
		public string Boss { get; set; }

		/// <summary>
		/// 是否停用
		/// </summary>
		public string Stop { get; set; }

		/// <summary>
		/// 启用日期
		/// </summary>
		public DateTime Stadt { get; set; }

		/// <summary>
		/// 停用日期
		/// </summary>
		public DateTime Stpdt { get; set; }

		/// <summary>
		/// 时段
		/// </summary>
		public decimal Rate_Hour { get; set; }
			

		/// <summary>
		/// Sends only name and supervisor. The start date becomes today's date with the time cut
		/// off. The number, cost centre and rate are not written.
		/// </summary>
		public static bool Insert(Employee emp)
		{

			IDataProvider ora = CreateOracleHQ();
			ora.Sql = @"insert into employee(empnm,boss,stadt) values(:empnm,:boss,trunc(sysdate))";
			ora.AddParameters(":empnm", emp.EmpNm);
			ora.AddParameters(":boss", emp.Boss);
			return ora.ExecuteNonQuery() == 1;
		}
		public static bool Update_boss(Employee emp)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "update employee set cst = :cst,boss = :boss, rate_hour = :rate_hour  where empno = :empno";
			ora.AddParameters(":empno", emp.EmpNO);
			ora.AddParameters(":cst", emp.Cst);
			ora.AddParameters(":boss", emp.Boss);
			ora.AddParameters(":rate_hour", emp.Rate_Hour);
			return ora.ExecuteNonQuery() == 1;
		}
		/// <summary>
		/// Sets stop to 'Y' and stores the given stop date. UpdateOn undoes both.
		/// </summary>
		public static bool Update_Stop(Employee emp)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "update employee set stpdt = :stpdt ,stop = 'Y' where empno = :empno"; 
			ora.AddParameters(":empno", emp.EmpNO);
			ora.AddParameters(":stpdt", emp.Stpdt);
			return ora.ExecuteNonQuery() == 1;
		}
		public static bool UpdateOn(string empno)
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = "update employee set stpdt = null, stop = 'N' where empno = :empno";
			ora.AddParameters(":empno", empno);
			return ora.ExecuteNonQuery() == 1;
		}
		public static List<Employee> SelectByAll()
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = @"select empno,empnm,stadt,stpdt,stop,boss,cst,rate_hour from employee ";
			return CreateInstances(ora.ExecuteDataTable());
		}
		/// <summary>
		/// Matches stop = 'N' exactly. Rows where stop is null are left out, because SQL equality
		/// with null is never true.
		/// </summary>
		public static List<Employee> SelectByStart()
		{
			IDataProvider ora = CreateOracleHQ();
			ora.Sql = @"select empno,empnm,stadt,stpdt,stop,boss,cst,rate_hour from employee where stop = 'N'";
			return CreateInstances(ora.ExecuteDataTable());
		}

		//根据员工编号查询员工信息
		public static Employee SelectByEmpno(string empno)
		{
			List<Employee> empList = SelectByAll();
			Employee emp = null;
			for (int i = 0; i <= (empList.Count - 1); i++)
			{
				if (empList[i].EmpNO == empno)
				{
					emp = empList[i];
					break;
				}
			}
			return emp;
		}
		//根据员工名称查询员工信息
		public static Employee SelectByEmpnm(string empnm)
		{
			List<Employee> empList = SelectByAll();
			Employee emp = null;
			for (int i = 0; i <= (empList.Count - 1); i++)
			{
				if (empList[i].EmpNm == empnm)
				{
					emp = empList[i];
					break;
				}
			}
			return emp;
		}
	}
}
