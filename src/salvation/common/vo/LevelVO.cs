namespace com.selredor.salvation.common.vo
{
	/// <summary>
	/// A level of a chapter.
	/// </summary>
	public class LevelVO
	{
		/// <summary>
		/// 关卡ID, such as "L_1"
		/// </summary>
		public string ID;
		/// <summary>
		/// 关卡场景名称
		/// </summary>
		public string Scene;
	}
}
