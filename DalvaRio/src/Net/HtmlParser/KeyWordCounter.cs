using System ; 
using System.Collections ; 

namespace DalvaRio.Net.HtmlParser {
    /// <summary>
    /// Conta la frequenza delle keyword in un testo
    /// </summary>
    public class KeyWordCounter{
        private ArrayList KeyWordsToExclude ; 

        /// <summary>
        /// Dichiarazione del KeyWord container
        /// </summary>
        public KeyWordCollection KWS = new KeyWordCollection() ; 

        /// <summary>
        /// Inizia la classe
        /// </summary>
        /// <param name="KeyWordsToExclude">Keyword da escludere</param>
        public KeyWordCounter(ArrayList KeyWordsToExclude){
            this.KeyWordsToExclude = KeyWordsToExclude ; 
        } 

        
        /// <summary>
        /// Inizia il parsing di una stringa
        /// </summary>
        /// <param name="text">stringa</param>
        /// <param name="MinWordLength">minima dimensione della keyword</param>
        public void Parse(string text , int MinWordLength){
            KWS.Clear() ; 

            // Splits first on spaces and common punctuation. Inside each piece, every non-letter
            // then becomes a space, so "e-mail2go" yields "e", "mail" and "go".
            foreach(string kw0 in text.Split(' ' , ';', ':' , ',')){ 
                string kw1 = "" ; 
                foreach(char c in kw0){
                    if(Char.IsLetter(c)){
                        kw1 += c ; 
                    } 
                    else{
                        kw1 += " " ; 
                    } 
                } 
                // Empty fragments from the second split are kept out when MinWordLength is at
                // least 1. With MinWordLength 0 they would reach the KeyWord constructor and
                // throw.
                foreach(string word in kw1.Split(' ')){ 
                    // Exclusion is an exact, case-sensitive match against the list; words are not
                    // lower-cased.
                    if(word.Length >= MinWordLength && !KeyWordsToExclude.Contains(word)){ 
                        // A null result means the word was just added with Count 1, so only
                        // existing entries are incremented here.
                        KeyWord kw = KWS.Contains(word) ; 
                        if(kw != null){
                            kw.Add() ; 			
                        } 
                    } 
                } 
            } 
            // The final order comes from KeyWord.CompareTo: first letter, then frequency.
            KWS.Sort() ; 
        } 
    } 
} 
