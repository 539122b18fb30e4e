/*
 * Restricts what can be typed into a TextBox according to TextType and clamps numeric text to Min
 * and Max when focus leaves. OnKeyDown decides per key whether the key is acceptable and records
 * the answer in nonNumberEntered. OnKeyPress, which follows it for the same key, can also set the
 * flag, and then swallows the character. OnLeave rewrites the text once it parses as a number.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace VELLAVO.Class
{
    public class QuanotraTextBox : TextBox    
    {
        /// <summary>
        /// With the default attText, none of the three handlers filters or rewrites anything.
        /// </summary>
        private QuanotraTextType texttype = QuanotraTextType.attText;

        /// <summary>
        /// Set by OnKeyDown and read by the OnKeyPress that follows for the same key. Each new key
        /// press starts by clearing it.
        /// </summary>
        private bool nonNumberEntered = false;

        /// <summary>
        /// Lower bound used by OnLeave. It applies only when it is above 0, so 0 or a negative
        /// value means no lower bound.
        /// </summary>
        private double min = 0;
        public double Max
        {
            get { return max; }
            set { max = value; }
        }

        /// <summary>
        /// Upper bound used by OnLeave. It applies only when it is above 0, so 0 or a negative
        /// value means no upper bound.
        /// </summary>
        private double max = 0;
        public double Min
        {
            get { return min; }
            set { min = value; }
        }

        public QuanotraTextType TextType
        {
            get { return texttype; }
            set
            {
                texttype = value;
            }
        }

                  protected override void OnKeyDown(KeyEventArgs e)
                 {
                     base.OnKeyDown(e);
                
                     // The flag is cleared first so that a rejection from the previous key cannot
                     // block this one.
                     nonNumberEntered = false;
            
                     switch (texttype){
                     // Only numeric-keypad digits pass. Every other key sets the flag.
                     case QuanotraTextType.attAsc:
                	if(e.KeyValue>=(int)Keys.NumPad0 && e.KeyValue<=(int)Keys.NumPad9){
                         }
                         else{
                    	nonNumberEntered=true;
                         }
                         break;
                    case QuanotraTextType.attInt:
                         // A key passes if it is a top-row digit, a keypad digit, or Backspace.
                         // Shift is not checked here.
                         if((e.KeyCode < Keys.D0 || e.KeyCode> Keys.D9) 
                    		|| (e.KeyValue < (int)Keys.D0 || e.KeyValue > (int)Keys.D9) )
                         {
                             if((e.KeyCode < Keys.NumPad0 || e.KeyCode> Keys.NumPad9) ) {
                                 if(e.KeyCode != Keys.Back){
                        	nonNumberEntered = true;
                                 }
                            }
                         }
                         break;
                    case QuanotraTextType.attDouble:
                	// A top-row digit pressed with Shift is treated as a non-digit and goes on to
                	// the separator test.
                	if((e.KeyCode< Keys.D0 || e.KeyCode> Keys.D9 ) || e.Shift){
                        if((e.KeyCode< Keys.NumPad0 || e.KeyCode> Keys.NumPad9) ){
                             // Convert.ToChar(string) needs the culture's separator to be exactly
                             // one character long and throws for any other length. With "." the
                             // value is 46.
                             int DecimalPoint=Convert.ToInt32 (Convert.ToChar ( Thread .CurrentThread .CurrentCulture.NumberFormat.NumberDecimalSeparator ) );
                            // The key passes when KeyValue minus 144, or KeyValue minus 64, equals
                            // the separator's code. For "." (46), those KeyValues are 190 and 110.
                            if(e.KeyCode != Keys. Back && (e.KeyValue-144!= DecimalPoint  &&
                                                            e.KeyValue-64!=DecimalPoint  )){
                                nonNumberEntered = true;
                            }
                        }
                    }
                        
                         break ;
                }
                     
                 }
        /// <summary>
        /// Only attInt and attDouble are adjusted. Both parse the text as a double, so "3.5" is
        /// kept in an attInt box.
        /// </summary>
        protected override void OnLeave(EventArgs e)
         {
        	base .OnLeave(e);
        	switch (texttype){
        	case QuanotraTextType.attInt:
        	case QuanotraTextType.attDouble:
                    string s=this.Text;
                    double x;
                    // Text that is not a number (e.g. pasted) is left as it is.
                    if (s.Trim ()!="" && double.TryParse (s, out x)){
                        // Example: with Max=100 and Min=0, "150" becomes "100" and "-5" is left
                        // alone.
                        if (max>0){
                            if(x>max)x=max;
                        }
                        if (min>0){
                            if(x<min)x=min;
                        }
                        
                        // The text is rewritten through double.ToString, so a value such as "007"
                        // comes back as "7" even when no bound applied.
                        this.Text =x.ToString ();
                    }
                    break ;
            }
         }
                
        
      /// <summary>
      /// Runs after OnKeyDown for the same key. A second decimal separator is rejected here because
      /// only the current text can show that one is already present.
      /// </summary>
      protected override void OnKeyPress(KeyPressEventArgs e)
        { 
            base.OnKeyPress (e);
         	switch (texttype){
         	case QuanotraTextType.attDouble:
         	    // Example: with text "1.5", typing "." sets the flag, while typing "." into "15"
         	    // is allowed.
         	    char ch=Convert.ToChar (Thread .CurrentThread .CurrentCulture.NumberFormat.NumberDecimalSeparator);
         	    if(e.KeyChar ==ch){
                    string s=this.Text;
                    if (s.IndexOf (ch)!=-1){
                    	nonNumberEntered=true;
                    }
                         }
                         break ;
                    } 
                
             
             // Setting Handled affects only keys that produce a character. Keys such as Delete or
             // the arrows never reach this point.
             if (nonNumberEntered == true) {
                         // Stop the character from being entered into the control since it is non-numerical.
                         e.Handled = true;
              }
        }
    }
}
