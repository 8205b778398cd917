/*
 * Represents a broken URL and the places that linked to it. Equality, hashing and ordering all use
 * the absolute URI string, so duplicates collapse in hash collections and sorting is alphabetical.
 */
using System;
using System.Collections;
using DalvaRio.Net;

namespace DalvaRio.KeywordCrawler {
    public class BrokenLink : IComparable {
        public UriEx Url;
        public ArrayList alFrom = new ArrayList();
        public BrokenLink(UriEx u) {
            Url = u;
        }
        public override string ToString() {
            return Url.AbsoluteUri;           
        }
        //共通
        public override bool Equals(object obj) {
            if (!(obj is BrokenLink)) return false;
			return Url.AbsoluteUri.Equals(((BrokenLink)obj).Url.AbsoluteUri);
        }
		
        //共通
        public override int GetHashCode() {
            return ToString().GetHashCode();
        }
		
        //IComparable
        public int CompareTo(Object obj) {
            // Compares against the other object's ToString, so any object is ordered by its string
            // form. A null argument throws.
            return ToString().CompareTo(obj.ToString());
        }
    }
}
