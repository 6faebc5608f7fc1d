/*
 * Adds an integer Id to MeasuredData; the copy constructor and Clone leave Id at 0.
 */
using System;

namespace Toolbox.General.Metadata
{
	[Serializable]
	public class Duration : MeasuredData
	{
		private int _id;

		#region Constructors

		public Duration() { }

		public Duration(MeasuredData data) : base(data) { }

		#endregion

		#region Public Properties

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		#endregion

		public override object Clone()
		{
			return new Duration(this);
		}
	}
}
