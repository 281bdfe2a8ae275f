// Stand-in for the script language's growable JS-style array of objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// This stub has only the members below; Unity's script Array also has Add, Join, RemoveAt,
	/// Reverse and Sort.
	/// </summary>
	public class Array : IEnumerable
	{
		private readonly List<object> _items = new List<object>();

		public Array()
		{
		}

		// A single object[] (or string[]) argument supplies the items themselves.
		public Array(params object[] items)
		{
			_items.AddRange(items);
		}

		public Array(IEnumerable items)
		{
			foreach (object item in items)
				_items.Add(item);
		}

		public int length
		{
			get { return _items.Count; }
			set
			{
				if (value < _items.Count)
					_items.RemoveRange(value, _items.Count - value);
				while (_items.Count < value)
					_items.Add(null);
			}
		}

		public object this[int index]
		{
			get { return _items[index]; }
			set
			{
				if (index >= _items.Count)
					length = index + 1;
				_items[index] = value;
			}
		}

		public int push(object value)
		{
			_items.Add(value);
			return _items.Count;
		}

		public int Push(object value)
		{
			return push(value);
		}

		public int unshift(object value)
		{
			_items.Insert(0, value);
			return _items.Count;
		}

		public int Unshift(object value)
		{
			return unshift(value);
		}

		public object Pop()
		{
			object last = _items[_items.Count - 1];
			_items.RemoveAt(_items.Count - 1);
			return last;
		}

		public object Shift()
		{
			object first = _items[0];
			_items.RemoveAt(0);
			return first;
		}

		public void Clear()
		{
			_items.Clear();
		}

		public Array Concat(ICollection items)
		{
			Array result = new Array((IEnumerable)_items);
			foreach (object item in items)
				result._items.Add(item);
			return result;
		}

		// Copies into a typed array; nulls stay default, other values convert to the element type.
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, _items.Count);
			for (int i = 0; i < _items.Count; i++)
			{
				object item = _items[i];
				if (item != null)
					result.SetValue(type.IsInstanceOfType(item) ? item : Convert.ChangeType(item, type), i);
			}
			return result;
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}
	}
}
