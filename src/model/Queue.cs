/*
 * Ordered list whose single-item adds skip items already present, with removal from the front.
 * Items go in at either end, and getFirstItem takes and removes index 0.
 */
using System;
using System.Collections;

namespace StreamGuard1.model
{
	/// <summary>
	/// 
	/// Summary description for Queue.
	/// 
	/// </summary>
	public class Queue
	{
		private ArrayList arrayList;

		public Queue()
		{
			this.arrayList = new ArrayList();
		}

		public void addToTop(Object obj)
		{
			// IndexOf compares with Equals, so an item equal to one already present is ignored.
			if(this.arrayList.IndexOf(obj) == -1)
			{
				this.arrayList.Insert(0, obj);
			}
		}

		public void addList(ArrayList list)
		{
			// Unlike the single-item adds, AddRange does no duplicate check.
			this.arrayList.AddRange(list);
		}

		public void addToBottom(Object obj)
		{
			if(this.arrayList.IndexOf(obj) == -1)
			{
				this.arrayList.Add(obj);
			}
		}

		public void remove(Object obj)
		{
			if(this.arrayList.IndexOf(obj) != -1)
			{
				this.arrayList.Remove(obj);
			}
		}

		public int getCount()
		{
			return this.arrayList.Count;
		}

		public Object getFirstItem()
		{
			// On an empty queue this index throws ArgumentOutOfRangeException.
			Object obj = this.arrayList[0];
			this.arrayList.RemoveAt(0);
			return obj;
		}
	}
}
