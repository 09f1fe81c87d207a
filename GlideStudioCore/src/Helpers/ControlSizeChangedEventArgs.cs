/*
 * Event data that carries the new size and the Control that raised it. Both values are set only in
 * the constructor.
 */
using System;
using System.Windows;

namespace GlideStudioCore.Helpers
{
	public class ControlSizeChangedEventArgs : EventArgs
	{
		Size size;
		Control source;

		public ControlSizeChangedEventArgs( Size size, Control source )
		{
			Size = size;
			Source = source;
		}

		public Size Size
		{
			get
			{
				return size;
			}
			private set
			{
				size = value;
			}
		}

		public Control Source
		{
			get
			{
				return source;
			}
			private set
			{
				source = value;
			}
		}
	}
}
