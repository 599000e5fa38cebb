/*
 * Holds a named company and an in-memory, ordered list of Department objects. Callers append with
 * Add, then read or replace entries by position through the indexer, using DepartmentCount as the
 * upper bound.
 */
using System.Collections.Generic;

using Components.Business;

namespace Components.Basic
{
    /// <summary>
    /// Comment : 公司類別，主要與部門組成一個關聯的類別
    /// </summary>
    public class Company
    {
        #region 屬性

        public string Name { get; private set; }

        #endregion



        #region 建構

        /// <summary>
        /// 興建一個公司類別
        /// </summary>
        /// <param name="name">公司名稱</param>
        public Company(string name)
        {
            Name = name;
        }

        #endregion


        #region 公私變數

        /// <summary>
        /// Starts empty and keeps insertion order. List accepts null and repeated entries, and Add
        /// passes them straight through.
        /// </summary>
        List<Department> departmentList = new List<Department>();

        #endregion


        #region 公用方法

        /// <summary>
        /// 加入部門
        /// </summary>
        public void Add(Department e)
        {
            departmentList.Add(e);
        }

        #endregion

        /// <summary>
        /// The index must run from 0 to DepartmentCount - 1, or List throws
        /// ArgumentOutOfRangeException; set replaces the entry at that position.
        /// </summary>
        public Department this[int index]
        {
            get { return departmentList[index]; }
            set { departmentList[index] = value; }
        }

        public int DepartmentCount { get { return departmentList.Count; } }

    }
}
