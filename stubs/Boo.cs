// Stand-in for the UnityScript runtime (Boo.Lang, UnityScript.Lang) that the scripts call.
// It is not served on NuGet; only the members the scripts use are here.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected T _current;
		protected int _state;

		public T Current
		{
			get { return _current; }
		}

		object IEnumerator.Current
		{
			get { return _current; }
		}

		public abstract bool MoveNext();

		public void Reset()
		{
			_state = 0;
		}

		public void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>The leading integer of the text (an optional sign, then digits), 0 where there is none.</summary>
		public static int parseInt(string value)
		{
			if (value == null)
				return 0;
			string s = value.TrimStart();
			int i = 0;
			if (i < s.Length && (s[i] == '-' || s[i] == '+'))
				i++;
			while (i < s.Length && char.IsAsciiDigit(s[i]))
				i++;
			int result;
			return int.TryParse(s.Substring(0, i), out result) ? result : 0;
		}
	}
}
