/*
 * Builds one fixed-width text line per message when Print is called, then lets the PrintDocument
 * pull pages through PrintPage, which the constructor subscribes to. m_nextLine carries the
 * position between pages, so each page resumes where the last one stopped. With the print range
 * set to Selection, row numbers map to displayed messages through GetDisplayedMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Prints one line per message, page by page: every displayed message, or only the selected
    /// rows when the document's print range is Selection.
    /// </summary>
    public class MessagePrinter
    {
        /// <summary>
        /// 72 points per inch divided by 100: a top margin of 100 starts the text at 72 points.
        /// </summary>
        private const float PointsPerHundredthInch = 0.72F;

        private PrintDocument m_document;
        private int[] m_selectedRows;
        private MessageCollection m_messages;
        private List<string> m_lines = new List<string>();
        private int m_nextLine;

        public MessagePrinter(PrintDocument document, int[] selectedRows, MessageCollection messages)
        {
            m_document = document;
            m_selectedRows = selectedRows;
            m_messages = messages;
            m_document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
        }

        public void Print()
        {
            m_lines.Clear();
            // Reset so that a second Print starts again from the first line.
            m_nextLine = 0;
            if (m_document.PrinterSettings.PrintRange == PrintRange.Selection)
            {
                foreach (int row in m_selectedRows)
                    AddLine(m_messages.GetDisplayedMessage(row).Message);
            }
            else
            {
                foreach (CapturedMessage message in m_messages)
                {
                    if (message.IsDisplayed)
                        AddLine(message.Message);
                }
            }
            m_document.Print();
        }

        private void AddLine(IMessage message)
        {
            // Columns are padded left-aligned to 30, 22 and 22 characters, so the monospaced lines
            // line up; a longer value pushes the rest along.
            m_lines.Add(String.Format("{0,-30}{1,-22}{2,-22}{3}", message.TimeStamp,
                message.MessageSource, message.MethodName, message.ReturnCode));
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Drawn in points, as Mono places printed text in points whatever the page unit; the
            // margins are in hundredths of an inch.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            using (Font font = new Font(FontFamily.GenericMonospace, 9F))
            {
                float lineHeight = font.GetHeight(e.Graphics);
                float y = e.MarginBounds.Top * PointsPerHundredthInch;
                // A line is drawn only if its whole height ends at or above the bottom margin.
                while (m_nextLine < m_lines.Count && y + lineHeight <= e.MarginBounds.Bottom * PointsPerHundredthInch)
                {
                    e.Graphics.DrawString(m_lines[m_nextLine], font, Brushes.Black, e.MarginBounds.Left * PointsPerHundredthInch, y);
                    y += lineHeight;
                    m_nextLine++;
                }
            }
            // Asking for another page makes the document raise PrintPage again.
            e.HasMorePages = (m_nextLine < m_lines.Count);
        }
    }
}
