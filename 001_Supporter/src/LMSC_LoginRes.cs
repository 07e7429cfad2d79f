	/// <summary>
	/// Login result codes.
	/// </summary>
	public class LMSC_LoginRes : LMSC_LoginRes5
	{
		/// <summary>
		/// The codes run sequentially from 0 and must match the server's numbering. Inserting a
		/// member shifts every later code.
		/// </summary>
		public enum Code
		{
			ER_NO					= 0														// 인증성공
			
			,ER_ALREADY_CALL								// 이미 LobbyServer로 접속,
													// JcAdmin으로 접속. ADminToolClientRun만 해도 체크됨.
			,ER_NO_ID								// 유저테이블에 없는 아이디.
			,ER_PASSWORD							// 비밀번호 틀림.
			,ER_LOGIN_CALL_COUNT						// 이미 다른곳에서 접속해 있음.
													//LMSC_DuplicateError로 보내짐.
			,ER_LEAVE								// 탈퇴한 사용자
			,ER_ISOLATION							// 이용정지된 사용자.
			,ER_ALREADY_LOGINED					// 동일 SSNO로 로그인했음.
			,ER_DB_ERROR							// DB Procedure 에러  모등 경우
			,ER_VERSION_ERROR						// 클라이언트 버전 낮음
													//LMSC_VersionError 로 버전정보 보냄.

			,ER_ANOTHER_PLAYER						// 다른 계정으로 로그인 해 있습니다.
			,ER_NO_CERTIFICATION					// 본인 인증 인증이 안됨.
			,ER_MAC_ADDRESS							// 비정상 IP
			,ER_GAME_GRADE_ERROR					// 만 19세 인증이 필요합니다.            


			//MC SiteKey 추가
			,ER_OTHER_LAST_LOGIN_IP				// 코인게임인데 입금(refund)을 한번도 안한 유저가 마지막으로 다른 사이트로 로그인했음
			,ER_INCORRECT_SITEKEY					// SiteKey값이 유요하지 않습니다.					

			,ER_MIGRATION_USER						// 마이그레이션 가능한 IP를 가진 전체 채널 사용자
		};

		public LMSC_LoginRes()
		{
		}
	}
