using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN
{
	/// <summary>
	/// 算术平均数
	/// </summary>
	/// <typeparam name="T">数据类型</typeparam>
	public class AvgstimatorValue<T>:CalcValueBase<T> where T : struct
	{
		private int Min;
		private dynamic preAvg;		//上一个值的均值
		private List<T> listArray;
		private List<T> valueList;

        /// <summary>
        /// 算术平均数
        /// </summary>
        /// <param name="Length">平均数长度</param>
		public  AvgstimatorValue(int Length)
		{
			preAvg = 0;
			listArray = new List<T>();
			valueList = new List<T>();
			this.Min = Length;
			this.LastValue = (T)(dynamic)0;
		}

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="value">需要添加的值</param>
		public  override void Add(T value) {
			T x = value;
			listArray.Add(x);
			if (listArray.Count < Min) return;
			else if (listArray.Count == Min){
				preAvg = Average(listArray);
				LastValue = (T)preAvg;
				valueList.Add(LastValue);
				return;
			}else {
				// Here the window holds Min+1 values, so the oldest drops out and x comes in. The
				// newest Min values are summed again, so the average never builds on an already
				// truncated one.
				preAvg = Average(listArray.Skip(1));
				LastValue = (T)preAvg;
				valueList.Add(LastValue);
				// Trimming after the average keeps the window at Min values.
				listArray.RemoveAt(0);
			}
		}

		/// <summary>
		/// The average of Min values. The sum is dynamic, so an integer T divides with truncation.
		/// </summary>
		private dynamic Average(IEnumerable<T> values) {
			dynamic sum = default(T);
			foreach (var item in values) sum += item;
			return sum / Min;
		}

        /// <summary>
        /// 获取值的列表
        /// </summary>
        /// <returns>值的列表</returns>
		public  override List<T> GetValueList() {
			return valueList;
		}

        /// <summary>
        /// 将列表中的数据更新到类中
        /// </summary>
        /// <param name="list">用于更新数据的列表</param>
		public  override void Add(List<T> list) {
			foreach (var item in list) {
				Add(item);
			}
		}

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="value">需要更新的值</param>
		public override void Update(T value)
		{
			T x = value;
			// Before the window fills there is no average yet, so only the newest raw value is
			// swapped. An empty window throws here.
			if (listArray.Count < Min) {
				listArray.RemoveAt(listArray.Count - 1);
				listArray.Add(x);
				return;
			}

			listArray.RemoveAt(listArray.Count - 1);
			listArray.Add(x);
			
			valueList.RemoveAt(valueList.Count - 1);
			// The window is summed again, so the average never builds on a truncated one.
			preAvg = Average(listArray);

			LastValue = (T)preAvg;
			valueList.Add(LastValue);
		}

        /// <summary>
        /// 清空值列表，保留一个值
        /// </summary>
		public override void ClearValueList()
		{
			valueList.Clear();
			// Keeps the latest average so the list is never left empty.
			valueList.Add(LastValue);
		}
    }
}
