namespace com.selriro.brarivan.cloud.beans
{
	/// <summary>
	/// The typed article bean: a BrarivanArticle that is also a BrarivanDataBean of its own type,
	/// so that every DefaultArticleBean (WST, ReportREPORT, ...) is a BrarivanArticle.
	/// </summary>
	public interface BrarivanArticleIf<E> : BrarivanArticle, BrarivanDataBean<E>
	{
	}
}
