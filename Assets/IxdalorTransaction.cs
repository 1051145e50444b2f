/*
 * Holds a transaction whose id can be read and written while comment can only be set; the items,
 * state, published and updated fields have no accessor here.
 */
using System.Collections.Generic;

public struct IxdalorTransaction
{
    private string                          id_;
    private List<IxdalorBillingItem>         items_;
    private string                          comment_;
    private string                          state_;
    private string                          published_;
    private string                          updated_;
    
    public string                           id      { get { return id_; } set { id_ = value; } }
    
    public string                           comment { set { comment_ =  value; } }
}
