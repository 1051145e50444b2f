/*! @brief SendRequestで返すレスポンスの値に設定されているパラメーターを管理するクラス */
public class
IxdalorResult
{
	/*! @brief 取得開始位置 */
	public int start;

	/*! @brief 取得件数 */
	public int count;
	
	/*! @brief クエリの評価に使用された全行数 */
	public int total;

	/// <summary>
	/// All three values start at 0. The blacklist parser also stores 0 when a value is empty.
	/// </summary>
	public IxdalorResult() {}

/*! @brief パラメーター"start"の値設定関数
@param [in] int startの値
*/
	public void
	setStart(int val)
	{
		start = val;
	}

/*! @brief パラメーター"count"の値設定関数
@param [in] int countの値
*/
	public void
	setCount(int val)
	{
		count = val;
	}

/*! @brief パラメーター"total"の値設定関数
@param [in] int totalの値
*/
	public void
	setTotal(int val)
	{
		total = val;
	}
}
