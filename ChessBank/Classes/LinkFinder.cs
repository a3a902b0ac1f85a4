using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ChessBank.Classes
{
     public struct LinkItem
     {
          public string Href;
          public string Text;

          public override string ToString()
          {
               return Href + "\n\t" + Text;
          }
     }

     static class LinkFinder
     {
          /// <summary>
          /// Returns one item per anchor, from its "&lt;a" opening tag to its closing tag, in
          /// document order, or an empty list when there are none.
          /// </summary>
          public static List<LinkItem> Find(string file)
          {
               List<LinkItem> list = new List<LinkItem>();

               // 1.
               // Find all matches in file.
               MatchCollection m1 = Regex.Matches(file, @"(<a.*?>.*?</a>)", RegexOptions.Singleline);


               // 2.
               // Loop over each match.
               foreach (System.Text.RegularExpressions.Match m in m1)
               {
                    // The lazy .*? ends the opening tag at its first '>' and the anchor at the
                    // first "</a>"; Singleline lets an anchor span several lines.
                    string value = m.Groups[1].Value;
                    LinkItem i = new LinkItem();

                    // 3.
                    // Get href attribute.
                    Match m2 = Regex.Match(value, @"href=\""(.*?)\""",
                    RegexOptions.Singleline);
                    if (m2.Success)
                    {
                         i.Href = m2.Groups[1].Value;
                    }
                    else
                    {
                         // Single quotes are tried only after double quotes fail; an unquoted href
                         // leaves Href null.
                         m2 = Regex.Match(value, @"href='(.*?)'",
                                   RegexOptions.Singleline);
                         if (m2.Success)
                         {
                              i.Href = m2.Groups[1].Value;
                         }
                    }

                    // 4.
                    // Remove inner tags from text.
                    string t = Regex.Replace(value, @"\s*<.*?>\s*", "", RegexOptions.Singleline);
                    i.Text = t;

                    list.Add(i);
               }
               return list;
          }
     }
}
