using System.Collections.Generic;

namespace com.selredor.salvation.common.vo
{
	/// <summary>
	/// A chapter and its levels, as in the "chapters" JSON.
	/// </summary>
	public class ChapterVO
	{
		/// <summary>
		/// 章节ID
		/// </summary>
		public int ID;
		/// <summary>
		/// 章节名称的本地化索引
		/// </summary>
		public string Name;
		/// <summary>
		/// 关卡
		/// </summary>
		public List<LevelVO> Level;
	}
}
