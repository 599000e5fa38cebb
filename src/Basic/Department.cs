/*
 * Holds a named department and an in-memory, ordered list of Employee objects. Callers append with
 * Add, then read or replace entries by position through the indexer, bounded by EmployeeCount.
 */
using System.Collections.Generic;

using Components.Business;


namespace Components.Basic
{
    /// <summary>
    /// Comment : 部門類別
    /// </summary>
    public class Department
    {
        #region 屬性

        public string Name { get; private set; }

        #endregion



        #region 建構

        /// <summary>
        /// 建立一個部門
        /// </summary>
        /// <param name="name">部門名稱</param>
        public Department(string name)
        {
            Name = name;
        }

        #endregion

        private List<Employee> employeeList = new List<Employee>();

        #region 公用方法

        /// <summary>
        /// 加入成員
        /// </summary>
        public void Add(Employee e)
        {
            employeeList.Add(e);
        }

        #endregion

        /// <summary>
        /// The index must run from 0 to EmployeeCount - 1, or List throws
        /// ArgumentOutOfRangeException; set overwrites the existing entry.
        /// </summary>
        public Employee this[int index]
        {
            get { return employeeList[index]; }
            set { employeeList[index] = value; }
        }

        public int EmployeeCount { get { return employeeList.Count; } }

    }
}
