/*
 * Sets up the server configuration with a local base address and a table that maps action names to
 * relative API paths. When a request names one of these keys, ServerConfig.GetUrl joins the path
 * to the base.
 */
using UnityEngine;

public class ChestnutServerConfig : ServerConfig {
	/// <summary>
	/// Each key can be added only once, because Dictionary.Add throws on a duplicate key. Paths
	/// keep their trailing slash, since CombineUrl trims only a leading one.
	/// </summary>
	public ChestnutServerConfig() {
		serverUrl = "http://localhost:3000/";
		// Register Interface
		subUrl.Add ("register", "apis/register/");
		subUrl.Add ("register_facebook", "apis/register/facebook/");
		// Login Interface
		subUrl.Add ("login_facebook", "apis/login/facebook/");
		// Update Save Interface
		subUrl.Add ("update_save", "apis/save/update/");
		// Search Interface
		subUrl.Add ("search_user", "apis/search/");
		// Request Interface
		subUrl.Add ("new_request", "apis/request/new/");
		subUrl.Add ("list_request", "apis/request/");
		subUrl.Add ("deny_request", "apis/request/deny/");
		// Response Interface
		subUrl.Add ("list_response", "apis/response/");
		subUrl.Add ("deny_response", "apis/response/deny/");
		// Friends Interface
		subUrl.Add ("list_friend", "apis/friends/");
		subUrl.Add ("visit_friend", "apis/friends/visit/");
		// Gift Interface
		subUrl.Add ("send_gift", "apis/friends/gift/");
		subUrl.Add ("list_gift", "apis/gift/");
		subUrl.Add ("get_gift", "apis/gift/get/");
		// Rank Interface
		subUrl.Add ("view_total_rank", "apis/rank/total_gold/");
		subUrl.Add ("view_average_rank", "apis/rank/average_gold/");
	}
}
