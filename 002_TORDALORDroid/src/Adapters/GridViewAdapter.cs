/*
 * Feeds an Android grid with one cell per Article. GetView inflates the gridview layout or reuses
 * an old cell, writes the article name and has Picasso load the thumbnail into the cell's image
 * view. Count reads the collection live, and cells are bound by indexing that same collection, so
 * every position must stay below its current count.
 */
using System.Collections.ObjectModel;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Square.Picasso;
using TORDALOR.Models;

namespace TORDALOR.Droid.Adapters
{
    public class GridViewAdapter : BaseAdapter
    {
        private readonly ObservableCollection<Article> _articles;

        public GridViewAdapter(ObservableCollection<Article> articles)
        {
            _articles = articles;
        }

        public override Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View grdView;
            var inflater = global::Android.Views.LayoutInflater.From(Xamarin.Forms.Forms.Context);

            // A null convertView means no recycled cell is available. Otherwise the old cell is
            // reused, and the name and image below are overwritten so nothing from its previous
            // position stays visible.
            if (convertView == null)
            {
                grdView = inflater.Inflate(Resource.Layout.gridview, null);
            }
            else
            {
                grdView = convertView;
            }

            var articleName = (TextView)grdView.FindViewById(Resource.Id.articleName);
            var articleImage = (ImageView)grdView.FindViewById(Resource.Id.articleImage);


            // A reused cell shows placeholder_product_image while the thumbnail loads, rather than
            // the previous article's picture. It shows error_product_image if loading fails.
            Picasso.With(Xamarin.Forms.Forms.Context)
                                  .Load(_articles[position].Thumbnail)
                                  .Placeholder(Resource.Drawable.placeholder_product_image)
                                  .Error(Resource.Drawable.error_product_image)
                                  .Into(articleImage);

            articleName.Text = _articles[position].Name;

            return grdView;
        }

        public override int Count => _articles.Count;

    }
}
