namespace weldarel
{
	/// <summary>
	/// A callback with the value it is called with, run later by execute().
	/// </summary>
	public class CallFunc
	{
		OnPublicDataCallback func;
		object data;

		public CallFunc(OnPublicDataCallback func, object data)
		{
			this.func = func;
			this.data = data;
		}

		public void execute()
		{
			if (func != null)
			{
				func(data);
			}
		}
	}
}
