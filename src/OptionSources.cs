/*
 * Holds one table, Sources, keyed on the source name, with a Display flag for each row.
 * FindBySource looks a row up by that key and gives null when none matches. The table's row-type
 * overrides make every row it creates a SourcesRow, so the cast in FindBySource and the typed
 * properties on the row hold.
 */
using System;
using System.Data;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Typed data set of the message sources and whether each is displayed.
    /// </summary>
    public class OptionSources : DataSet
    {
        private SourcesDataTable m_sources;

        public OptionSources()
        {
            DataSetName = "OptionSources";
            m_sources = new SourcesDataTable();
            Tables.Add(m_sources);
        }

        public SourcesDataTable Sources
        {
            get { return m_sources; }
        }

        public class SourcesDataTable : DataTable
        {
            public SourcesDataTable() : base("Sources")
            {
                DataColumn sourceColumn = Columns.Add("Source", typeof(string));
                Columns.Add("Display", typeof(bool));
                // The primary key lets Rows.Find work and rejects a second row with the same
                // source name.
                PrimaryKey = new DataColumn[] { sourceColumn };
            }

            public SourcesRow FindBySource(string source)
            {
                return (SourcesRow)Rows.Find(source);
            }

            protected override Type GetRowType()
            {
                return typeof(SourcesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SourcesRow(builder);
            }
        }

        public class SourcesRow : DataRow
        {
            internal SourcesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Source
            {
                get { return (string)this["Source"]; }
            }

            public bool Display
            {
                // Display is read with a cast, so reading a row whose Display is still DBNull
                // throws here.
                get { return (bool)this["Display"]; }
                set { this["Display"] = value; }
            }
        }
    }
}
