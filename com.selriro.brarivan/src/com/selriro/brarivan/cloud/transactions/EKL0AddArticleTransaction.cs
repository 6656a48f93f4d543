namespace com.selriro.brarivan.cloud.transactions
{
	using System;
	using EKL = com.selriro.brarivan.cloud.beans.EKL;
	using EKP = com.selriro.brarivan.cloud.beans.EKP;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using com.selriro.brarivan.j2pcl.util;

	public class EKL0AddArticleTransaction : DefaultTransaction
	{
		private readonly EKL ekl;
		private readonly J2CVector<BrarivanArticle> artresult = new J2CVector<BrarivanArticle>();

		private readonly J2CVector<BrarivanArticle> existingArts = new J2CVector<BrarivanArticle>();

		public EKL0AddArticleTransaction(EKL ekl, string activityTitle, Type caller) : base(TransactionType4FoodApp.EKL0_ADD_ARTICLE, activityTitle, caller)
		{
			this.ekl = ekl;
		}

		public virtual EKL EKL
		{
			get
			{
				return ekl;
			}
		}

		public virtual void addArticleResult(BrarivanArticle[] arts)
		{
			artresult.AddRange(arts);
		}

		public virtual BrarivanArticle[] AddedArticles
		{
			get
			{
				return artresult.ToArray();
			}
		}

		/// <summary>
		/// Should be done better
		/// </summary>
		/// <param name="art">
		///            the article to be recognize as beeing successfully added </param>
		/// <returns> true if the article is successfully added, false if not </returns>
		public virtual bool containsAddedArticle(BrarivanArticle art)
		{
			return artresult.Contains(art);
		}

		/// <summary>
		/// Should be done better
		/// </summary>
		/// <param name="article"> </param>
		/// <returns> true if the article is there, false if not </returns>
		public virtual bool containsExistingArticle(BrarivanArticle article)
		{
			return existingArts.Contains(article);
		}

		public virtual J2CList<EKP> ExistingArticles
		{
			set
			{
				existingArts.Clear();
				foreach (EKP ekp in value)
				{
					if (ekp.WST0 != null)
					{
						existingArts.Add((BrarivanArticle) ekp.WST0);
					}
					else if (ekp.PRD0 != null)
					{
						existingArts.Add((BrarivanArticle) ekp.PRD0);
					}
				}
			}
		}
	}

}
