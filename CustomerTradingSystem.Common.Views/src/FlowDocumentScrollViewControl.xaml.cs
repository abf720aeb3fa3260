using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 可滚动的富文本显示
    /// </summary>
    public partial class FlowDocumentScrollViewControl : UserControl
    {
        public FlowDocumentScrollViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示的文字：确认、结果等所用的HTML，或不带标签的纯文字
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(FlowDocumentScrollViewControl), new PropertyMetadata(OnTextChanged));

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FlowDocumentScrollViewControl)d).viewer.Document = ToFlowDocument((string)e.NewValue);
        }

        /// <summary>
        /// 把HTML转成FlowDocument：table/tr/td成表格（td的align、colspan），br换行，b加粗，span的style中color为字色；
        /// 其余标签略去，实体解码，空白按HTML合并。不含标签的文字原样成一段。
        /// </summary>
        public static FlowDocument ToFlowDocument(string html)
        {
            FlowDocument doc = new FlowDocument { PagePadding = new Thickness(0) };
            if (string.IsNullOrEmpty(html) || html.IndexOf('<') < 0)
            {
                doc.Blocks.Add(new Paragraph(new Run(html ?? "")));
                return doc;
            }
            Stack<BlockCollection> blocks = new Stack<BlockCollection>();
            Stack<Table> tables = new Stack<Table>();
            List<KeyValuePair<string, Brush>> styles = new List<KeyValuePair<string, Brush>>();
            Paragraph para = null;
            blocks.Push(doc.Blocks);
            foreach (Match m in Regex.Matches(html, @"<(/?)(\w*)([^>]*)>|[^<]+|<"))
            {
                string tag = m.Groups[2].Success ? m.Groups[2].Value.ToLowerInvariant() : null;
                bool close = m.Groups[1].Value == "/";
                if (tag == null)
                {
                    string text = WebUtility.HtmlDecode(Regex.Replace(m.Value, @"\s+", " "));
                    if (para == null && text.Trim().Length == 0)
                    {
                        continue;
                    }
                    Run run = new Run(text);
                    foreach (KeyValuePair<string, Brush> s in styles)
                    {
                        if (s.Key == "b") run.FontWeight = FontWeights.Bold;
                        else if (s.Value != null) run.Foreground = s.Value;
                    }
                    para = para ?? AddParagraph(blocks.Peek());
                    para.Inlines.Add(run);
                }
                else if (tag == "br" && !close)
                {
                    para = para ?? AddParagraph(blocks.Peek());
                    para.Inlines.Add(new LineBreak());
                }
                else if (tag == "b" || tag == "span")
                {
                    int last = styles.FindLastIndex(s => s.Key == tag);
                    if (!close)
                    {
                        styles.Add(new KeyValuePair<string, Brush>(tag, tag == "span" ? ColorOf(m.Groups[3].Value) : null));
                    }
                    else if (last >= 0)
                    {
                        styles.RemoveAt(last);
                    }
                }
                else if (tag == "table" || tag == "tr" || tag == "td" || tag == "th")
                {
                    para = null;
                    if (tag == "table" && !close)
                    {
                        Table table = new Table { Tag = blocks.Count };
                        table.RowGroups.Add(new TableRowGroup());
                        blocks.Peek().Add(table);
                        tables.Push(table);
                        continue;
                    }
                    if (tables.Count == 0)
                    {
                        continue;
                    }
                    Table t = tables.Peek();
                    // 先收起本表中未闭合的单元格
                    while (blocks.Count > (int)t.Tag)
                    {
                        blocks.Pop();
                    }
                    TableRowCollection rows = t.RowGroups[0].Rows;
                    if (close)
                    {
                        if (tag == "table") tables.Pop();
                    }
                    else if (tag == "tr" || rows.Count == 0)
                    {
                        rows.Add(new TableRow());
                    }
                    if (!close && tag != "tr")
                    {
                        TableCell cell = new TableCell();
                        string align = Attribute(m.Groups[3].Value, "align");
                        TextAlignment alignment;
                        if (Enum.TryParse(align, true, out alignment)) cell.TextAlignment = alignment;
                        int span;
                        if (int.TryParse(Attribute(m.Groups[3].Value, "colspan"), out span) && span > 1) cell.ColumnSpan = span;
                        rows[rows.Count - 1].Cells.Add(cell);
                        blocks.Push(cell.Blocks);
                    }
                }
            }
            return doc;
        }

        private static Paragraph AddParagraph(BlockCollection blocks)
        {
            Paragraph para = new Paragraph();
            blocks.Add(para);
            return para;
        }

        /// <summary>
        /// 标签属性的值，可带单引号、双引号或不带引号；没有时为null
        /// </summary>
        private static string Attribute(string attributes, string name)
        {
            Match m = Regex.Match(attributes, @"\b" + name + @"\s*=\s*(?:'([^']*)'|""([^""]*)""|([^\s'"">]+))", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value : null;
        }

        /// <summary>
        /// span的style中color对应的画刷；没有或认不出时为null
        /// </summary>
        private static Brush ColorOf(string attributes)
        {
            Match m = Regex.Match(Attribute(attributes, "style") ?? "", @"(?:^|;)\s*color\s*:\s*([^;]+)", RegexOptions.IgnoreCase);
            try
            {
                return m.Success ? (Brush)new BrushConverter().ConvertFromString(m.Groups[1].Value.Trim()) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
