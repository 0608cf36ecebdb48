// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): the element
// collections, lists whose items are found by name as MS Chart's are.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartElementCollection<T> : Collection<T>
    {
        internal Chart chart;
        internal ChartElementCollection(Chart owner) { chart = owner; }
        protected override void InsertItem(int index, T item) { Attach(item); base.InsertItem(index, item); Changed(); }
        protected override void SetItem(int index, T item) { Attach(item); base.SetItem(index, item); Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed(); }
        protected override void ClearItems() { base.ClearItems(); Changed(); }
        internal virtual void Attach(T item) { }
        internal void Changed() { if (chart != null) chart.InvalidateChart(); }
    }

    public class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement
    {
        internal ChartNamedElementCollection(Chart owner) : base(owner) { }

        public T this[string name]
        {
            get
            {
                int i = IndexOf(name);
                if (i < 0) throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the '" + GetType().Name + "'.");
                return this[i];
            }
            set
            {
                int i = IndexOf(name);
                if (i < 0) Add(value); else this[i] = value;
            }
        }

        public T FindByName(string name)
        {
            int i = IndexOf(name);
            return i < 0 ? null : this[i];
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Name == name) return i;
            return -1;
        }

        internal string NextUniqueName()
        {
            string prefix = typeof(T).Name;
            for (int i = 1; ; i++)
                if (IndexOf(prefix + i) < 0) return prefix + i;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (string.IsNullOrEmpty(item.Name)) item.Name = NextUniqueName();
            if (IndexOf(item.Name) >= 0) throw new ArgumentException("A chart element with the name '" + item.Name + "' already exists in the '" + GetType().Name + "'.");
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            int i = IndexOf(item.Name);
            if (i >= 0 && i != index) throw new ArgumentException("A chart element with the name '" + item.Name + "' already exists in the '" + GetType().Name + "'.");
            base.SetItem(index, item);
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart owner) : base(owner) { }
        internal override void Attach(ChartArea item) { item.chart = chart; }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart owner) : base(owner) { }
        /// <summary>As in MS Chart, a series added without an area name gets the first area's.</summary>
        internal override void Attach(Series item)
        {
            item.chart = chart;
            if (string.IsNullOrEmpty(item.ChartArea) && chart != null && chart.ChartAreas.Count > 0) item.ChartArea = chart.ChartAreas[0].Name;
        }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection(Chart owner) : base(owner) { }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart owner) : base(owner) { }
    }

    public class StripLinesCollection : ChartElementCollection<StripLine>
    {
        internal Axis axis;
        /// <summary>
        /// The base gets no chart, so adding, removing or replacing a strip line here does not
        /// invalidate the chart, unlike MS Chart, where a change to an axis's strip lines redraws
        /// the chart.
        /// </summary>
        internal StripLinesCollection(Axis owner) : base(null) { axis = owner; }
    }

    public class CustomLabelsCollection : ChartElementCollection<CustomLabel>
    {
        internal Axis axis;
        /// <summary>
        /// As with strip lines, the null chart passed to the base means changes to these labels do
        /// not invalidate the chart, unlike MS Chart, which redraws when an axis's custom labels
        /// change.
        /// </summary>
        internal CustomLabelsCollection(Axis owner) : base(null) { axis = owner; }
    }
}
