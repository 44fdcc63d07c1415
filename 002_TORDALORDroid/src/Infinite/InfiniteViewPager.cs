/*
 * Builds a looping carousel on top of Android's ViewPager. InfiniteViewPager installs its own
 * PageChangeListener and holds at most one outside listener, which PageChangeListener forwards
 * scroll and selection events to. On selection, PageChangeListener jumps from the first or last
 * page back into the inner range, so paging appears endless. InfiniteViewPagerAdapter serves
 * fragments from a linked list set through SetPagerFragments, and each TemplateFragment shows one
 * promotion image and opens its article when tapped.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using TORDALOR.Controls;
using Object = Java.Lang.Object;

namespace TORDALOR.Droid.Infinite
{
    public class InfiniteViewPager : ViewPager
    {

        /// <summary>
        /// Only one outside listener is held; each AddOnPageChangeListener call replaces the
        /// previous one.
        /// </summary>
        private IOnPageChangeListener _externalOnPageChangeListener;
        private readonly CarouselControl _carouselControl;

        public InfiniteViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public InfiniteViewPager(Context context, CarouselControl carouselControl) : base(context)
        {
            // The internal listener goes in through the base setter, which keeps it apart from the
            // outside-listener slot filled by AddOnPageChangeListener.
            SetOnPageChangeListener(new PageChangeListener(this));

            _carouselControl = carouselControl;
        }

        public InfiniteViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetOnPageChangeListener(new PageChangeListener(this));
        }

        /// <summary>
        /// This replaces the pager's own listener, including the internal PageChangeListener, so
        /// forwarding and wrap-around stop unless the new listener takes them over.
        /// </summary>
        public void SetActualOnPageChangeListener(IOnPageChangeListener listener)
        {
            base.SetOnPageChangeListener(listener);
        }

        /// <summary>
        /// Outside listeners are stored here rather than added to the pager. They get events only
        /// through PageChangeListener's forwarding.
        /// </summary>
        public override void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            _externalOnPageChangeListener = listener;
        }

        public IOnPageChangeListener GetExternalPageChangeListener()
        {
            return _externalOnPageChangeListener;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Any intercepted touch sets ManualSwipe on the carousel control before the base
            // decides whether to start a drag.
            _carouselControl.ManualSwipe = true;
            return base.OnInterceptTouchEvent(ev);
        }


    }

    public class PageChangeListener : ViewPager.SimpleOnPageChangeListener
    {
        private readonly InfiniteViewPager _viewPager;

        public PageChangeListener(InfiniteViewPager viewPager)
        {
            _viewPager = viewPager;
        }

        public override void OnPageScrollStateChanged(int state)
        {
            _viewPager.GetExternalPageChangeListener()?.OnPageScrollStateChanged(state);
        }

        public override void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            _viewPager.GetExternalPageChangeListener()?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        /// <summary>
        /// Declared async void so the delays do not block the UI thread. Any exception is caught
        /// and dropped here instead of reaching the caller.
        /// </summary>
        public override async void OnPageSelected(int position)
        {
            try
            {
                _viewPager.GetExternalPageChangeListener()?.OnPageSelected(position);
                var adapter = (InfiniteViewPagerAdapter)_viewPager.Adapter;
                var pagerFragments = adapter.GetPagerFragments();

                // Example with 5 fragments (positions 0 to 4): selecting 0 jumps to 3, and
                // selecting 4 jumps to 1. Each jump happens after a 300 ms pause and without
                // animation.
                if (position == 0)
                {
                    await System.Threading.Tasks.Task.Delay(300);
                    _viewPager.SetCurrentItem(pagerFragments.Count - 2, false);
                }

                if (position != pagerFragments.Count - 1)
                    return;

                await System.Threading.Tasks.Task.Delay(300);
                _viewPager.SetCurrentItem(1, false);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Pages come from PagerFragments, which SetPagerFragments replaces wholesale; Count is 0 while
    /// the list is null.
    /// </summary>
    class InfiniteViewPagerAdapter : FragmentStatePagerAdapter
    {
        public System.Collections.Generic.LinkedList<Fragment> PagerFragments;

        public InfiniteViewPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public InfiniteViewPagerAdapter(FragmentManager fm) : base(fm)
        {
        }

        public System.Collections.Generic.LinkedList<Fragment> GetPagerFragments()
        {
            return PagerFragments;
        }

        public void SetPagerFragments(System.Collections.Generic.LinkedList<Fragment> pagerFragments)
        {
            PagerFragments = pagerFragments;
        }

        public override int Count => PagerFragments?.Count ?? 0;

        /// <summary>
        /// Returning PositionNone makes the pager rebuild every page whenever the data set
        /// changes.
        /// </summary>
        public override int GetItemPosition(Object p0)
        {
            return PositionNone;
        }

        public override Fragment GetItem(int position)
        {
            // An unset list or an out-of-range position returns null instead of throwing.
            if (PagerFragments == null || PagerFragments.Count <= position)
            {
                return null;
            }

            // ElementAt on a LinkedList walks from the head, so lookup cost grows with position.
            return PagerFragments.ElementAt(position);
        }
    }

    /// <summary>
    /// One carousel page. SetImageSource fills it and copies the promotion as JSON into Arguments,
    /// OnCreate restores from that JSON when the fragment is rebuilt, and OnViewCreated loads the
    /// image.
    /// </summary>
    public class TemplateFragment : Fragment
    {
        public Models.Promotion Promotion { get; private set; }

        private string _imageSource;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A page that Android recreates (after a configuration change or a process restore) gets
            // back only its arguments.
            if (Promotion == null && Arguments != null)
            {
                Promotion = JsonConvert.DeserializeObject<Models.Promotion>(Arguments.GetString("Promotion"));
                _imageSource = Promotion.Image;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var returnView = inflater.Inflate(Resource.Layout.pagerdetail, container, false);
            returnView.Click += View_Click;
            return returnView;
        }

        private void View_Click(object sender, EventArgs e)
        {
            // Runs the NavigateToArticle command of the control held in
            // CarouselControlRenderer.CarouselControl, passing this page's promotion.
            Renderers.CarouselControlRenderer.CarouselControl.NavigateToArticle.Execute(Promotion);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var imageView = (ImageView)view.FindViewById(Resource.Id.imageView1);
            imageView.SetScaleType(ImageView.ScaleType.FitXy); //stretch (cover)

            // The same placeholder covers both loading and failure. _imageSource is whatever
            // SetImageSource or OnCreate stored.
            Square.Picasso.Picasso.With(Xamarin.Forms.Forms.Context)
                                  .Load(_imageSource)
                                  .Placeholder(Resource.Drawable.image_placeholder)
                                  .Error(Resource.Drawable.image_placeholder)
                                  .Into(imageView);
        }

        public void SetImageSource(Models.Promotion promotion)
        {
            _imageSource = promotion.Image;
            Promotion = promotion;
            // Storing the serialized promotion in Arguments is what lets OnCreate rebuild the page
            // after Android recreates the fragment.
            Arguments = new Bundle();
            Arguments.PutString("Promotion", JsonConvert.SerializeObject(promotion));
        }
    }
}
