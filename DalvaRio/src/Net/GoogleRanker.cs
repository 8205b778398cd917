/*
 * Asks Google for the rank of a page. The page address, prefixed with "info:", is turned into an
 * array of character codes, hashed into a 32-bit checksum, and sent with the address in a query to
 * Google's search endpoint. The hash folds the input twelve elements at a time into three
 * accumulators through _mix and zeroFill, then adds the leftover tail and the length before a last
 * mix. Rank performs the whole request on every read. CheckSum only hashes, and it hashes the full
 * address, whereas Rank cuts the query string first.
 */
using System ; 
using System.IO ; 
using System.Net ; 

namespace DalvaRio.Net {
    /// <summary>
    /// Classe calcolatrice del Google rank di un url 
    /// </summary>
    public class GoogleRanker {

        /// <summary>
        /// Initial value of the third accumulator c in GoogleCH; a and b start from their own fixed
        /// constant.
        /// </summary>
        private const uint GOOGLE_MAGIC = 0xE6359A60;

        private UriEx url ; 
        public UriEx Url {
            get{
                return url ; 
            } 
            set {
                url = value ; 
            } 
        } 
        public int Rank {
            get{
                return this.getRank(url) ; 
            } 
        } 
        public uint CheckSum {
            get{
                return this.GoogleCH(this.strord("info:" + url.AbsoluteUri)) ; 
            } 
        } 

        public GoogleRanker(UriEx url) {
            this.url = url ; 
        } 
     
        #region personal impementation
        private uint GoogleCH(uint[] url){
            return this.GoogleCH(url , null) ; 
        } 
        private uint GoogleCH(uint[] url, object length) {
            return this.GoogleCH(url, length, GOOGLE_MAGIC) ;
        }
        /// <summary>
        /// When l is given it must be a boxed uint, because the cast unboxes it; null means the
        /// whole array is hashed.
        /// </summary>
        private uint GoogleCH(uint[] url, object l, uint init) {
            uint a, b, c, i, len, k;
            
            if(l == null){
                len = Convert.ToUInt32(url.Length); 
            } 
            else{
                len = (uint)l ; 
            } 

            a = b = 0x9E3779B9;
            c = init;
            i = 0;
            uint[] dgt;
            // Each pass packs twelve elements little-endian into a, b and c, four per accumulator,
            // then mixes them. k ends as the leftover count, 0 to 11. Example: length 26 runs two
            // passes and leaves k = 2.
            for (k = len; k >= 12; k -= 12) {
                a += url[i] + (url[i + 1] << 8) + (url[i + 2] << 16) + (url[i + 3] << 24);
                b += url[i + 4] + (url[i + 5] << 8) + (url[i + 6] << 16) + (url[i + 7] << 24);
                c += url[i + 8] + (url[i + 9] << 8) + (url[i + 10] << 16) + (url[i + 11] << 24);

                dgt = this._mix(a,b,c) ; 
                a = dgt[0] ; 
                b = dgt[1] ; 
                c = dgt[2] ; 
                i += 12;

            }
            // The length is added before the tail, and every tail addition into c is shifted by at
            // least 8 bits, so the lowest bits of c carry the length.
            c += len;

            // Each case repeats all the additions of the smaller cases. This puts every leftover
            // element in the same slot a full block would give it. k = 0 adds nothing.
            switch(k)
            {
                case 11:
                    c += url[i + 10] << 24;
                    c += url[i + 9] << 16;
                    c += url[i + 8] << 8;
                    b += url[i + 7] << 24;
                    b += url[i + 6] << 16;
                    b += url[i + 5] << 8;
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 10:
                    c += url[i + 9] << 16;
                    c += url[i + 8] << 8;
                    b += url[i + 7] << 24;
                    b += url[i + 6] << 16;
                    b += url[i + 5] << 8;
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 9:
                    c += url[i + 8] << 8;
                    b += url[i + 7] << 24;
                    b += url[i + 6] << 16;
                    b += url[i + 5] << 8;
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 8:
                    b += url[i + 7] << 24;
                    b += url[i + 6] << 16;
                    b += url[i + 5] << 8;
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 7:
                    b += url[i + 6] << 16;
                    b += url[i + 5] << 8;
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 6:
                    b += url[i + 5] << 8;
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 5:
                    b += url[i + 4];
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 4:
                    a += url[i + 3] << 24;
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 3:
                    a += url[i + 2] << 16;
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 2:
                    a += url[i + 1] << 8;
                    a += url[i];
                    break;
                case 1:
                    a += url[i];
                    break;
            }
            dgt = this._mix(a,b,c) ; 
            
            // Only c from the final mix is used as the checksum.
            return dgt[2] ; 
        }

        /// <summary>
        /// Shifts a right by b, filling zeros in from the top. For a uint both branches give the
        /// same value as a &gt;&gt; b: for 0x80000000 and 13, the top-bit branch yields 0x40000000
        /// &gt;&gt; 12 = 0x40000. _mix only passes shifts from 3 to 15.
        /// </summary>
        private uint zeroFill(uint a, uint b) { 
            uint m_nBitChecker = ((uint)0x80000000);
            uint m_nNxtBitChecker = ((uint)0x40000000);
            int m_nI = 1;
            uint m_nTmpChker;

            m_nTmpChker = m_nBitChecker & a; 
            if(m_nTmpChker != 0) { 
                a >>= 1; 
                a &= ~m_nBitChecker;
                a |= m_nNxtBitChecker; 
                a >>= (int)b-m_nI ;
             } 
            else 
                a >>= (int)b;

            return a;
        }
        /// <summary>
        /// Runs one mixing round over the three accumulators. Because uints are passed by value,
        /// the updated a, b and c come back in a three-element array that callers unpack.
        /// </summary>
        private uint[] _mix(uint a, uint b, uint c) {
            a -= b; a -= c; a ^= zeroFill(c, 13);
            b -= c; b -= a; b ^= a << 8;
            c -= a; c -= b; c ^= zeroFill(b, 13);

            a -= b; a -= c; a ^= zeroFill(c, 12);
            b -= c; b -= a; b ^= a << 16;
            c -= a; c -= b; c ^= zeroFill(b, 5);

            a -= b; a -= c; a ^= zeroFill(c, 3);
            b -= c; b -= a; b ^= a << 10;
            c -= a; c -= b; c ^= zeroFill(b, 15);
            

            uint[] dgt = {a , b , c} ; 
            return dgt ; 
        }

        /// <summary>
        /// Each element is the UTF-16 code of the matching character, so the hash works on
        /// characters, not bytes.
        /// </summary>
        private uint[] strord(string str) {
            uint[] arr = new uint[str.Length] ; 
            for(int i = 0 ; i < str.Length ; i++){
                arr[i] = Convert.ToUInt32(str[i]) ; 
            } 
            return arr ; 
        }
        #endregion 

        /// <summary>
        /// Reads the rank as the third ':'-separated field of the reply, minus trailing newlines; a
        /// reply "x:y:5\n" gives 5. A reply with fewer fields, a non-number or a null string gives
        /// 0.
        /// </summary>
        private int GetPageRank(string result) {
			try{
				string[] arr = result.Split(':'); 
				return Convert.ToInt32(arr[2].TrimEnd('\n')) ; 
			} 
			catch{
				return 0 ; 
			} 
        } 

        private int getRank(UriEx url) {
            int i = url.AbsoluteUri.IndexOf("?") ; 
            string u = (i == -1)?(url.AbsoluteUri):(url.AbsoluteUri.Substring(0 , i+1)) ; 
            uint fprint = this.GoogleCH(this.strord("info:" + u)) ; 
            // fprint is cast to int, so a checksum of 0x80000000 or more prints as negative after
            // the leading 6, as in "6-123".
            string requestUrl = "http://www.google.com/search?client=navclient-auto&ch=6" + (int)fprint + 
                "&features=Rank&q=info:" + u ; 

            string result = ""; 
            try{ 
                // The proxy is set process-wide through GlobalProxySelection, which affects every
                // request. It is reset to an empty proxy on both the success and the failure path.
                if(WebPage.UseProxy) {
                    GlobalProxySelection.Select = new WebProxy(WebPage.Proxy) ; 
                } 
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl) ; 
                HttpWebResponse res = (HttpWebResponse)req.GetResponse() ; 
                result = new StreamReader(res.GetResponseStream()).ReadToEnd() ; 
                res.Close() ; 
                if(WebPage.UseProxy) {
                    GlobalProxySelection.Select = GlobalProxySelection.GetEmptyWebProxy() ; 
                } 
            } 
            catch{ 
                if(WebPage.UseProxy) {
                    GlobalProxySelection.Select = GlobalProxySelection.GetEmptyWebProxy() ; 
                } 
                // Any network or read failure yields -1, which keeps it apart from 0, the value an
                // unparsable reply gives.
                return -1 ; 
            } 
            return this.GetPageRank(result) ; 
        } 
    }
} 
