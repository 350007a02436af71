using UnityEngine;
using BririlinLibrary;
using bririlin.types;
using bririlin.unity.m3d4.object3d;
using bririlin.unity.m3d4.util3d;
using java.lang;

namespace main.zext {
	public class ZObjectExt {
		public const int STRUCT_LINE = 0;		public const int STRUCT_CONVEX = 1;		public const int STRUCT_CONCAVE = 2;		public const int STRUCT_VERTICAL = 3;		public const int STRUCT_HORIZONTAL = 4;
		public int lineNum_;
		public int[] lines_;
		public int objectId_;
		public int depthMin_;
		public int depthMax_;
		public float depth_;
		public bool depthFix_;
		public int boundX_;
		public int boundY_;
		public int boundW_;
		public int boundH_;
		public int boundR_;
		public int boundB_;
		public int[] domains_;
		public int domainNum_;
		public int structType_;
		public bool tvFit_;
		public int tvBoundX_;
		public int tvBoundY_;
		public int tvBoundW_;
		public int tvBoundH_;
		public int[] tvDomainsPoint_;
		public int[] refers_;
		public int[] referRelation_;
		public int referNum_;
		public int referDecides_;
		public int referValue_;

		public static int DOMAIN_X = 0;
		public static int DOMAIN_Y = 1;
		public static int DOMAIN_LEFT_X = 2;
		public static int DOMAIN_LEFT_Y = 3;
		public static int DOMAIN_RIGHT_X = 4;
		public static int DOMAIN_RIGHT_Y = 5;		
		public static int DOMAIN_2X = 6;
		public static int DOMAIN_2Y = 7;
		public static int DOMAIN_LEFT_2X = 8;
		public static int DOMAIN_LEFT_2Y = 9;
		public static int DOMAIN_RIGHT_2X = 10;
		public static int DOMAIN_RIGHT_2Y = 11;		
		public static int DOMAIN_END = 12;		
		public static int DOMAIN_STRIDE = DOMAIN_END / 2;
		
		private static int[] init_tmp1 = new int[4];
		private static int[] init_tmp2 = new int[8];
		
		public void Init(int x, int y, int x1, int y1, int x2, int y2, int objectId) {
			init_tmp1[0] = x1;
			init_tmp1[1] = y1;
			init_tmp1[2] = x2;
			init_tmp1[3] = y2;
			Init(x, y, init_tmp1, 4, objectId);
		}
		public void Init(int x, int y, int ax1, int ay1, int ax2, int ay2, int bx1, int by1, int bx2, int by2, int objectId) {
			init_tmp2[0] = ax1;
			init_tmp2[1] = ay1;
			init_tmp2[2] = ax2;
			init_tmp2[3] = ay2;
			init_tmp2[4] = bx1;
			init_tmp2[5] = by1;
			init_tmp2[6] = bx2;
			init_tmp2[7] = by2;
			Init(x, y, init_tmp2, 8, objectId);
		}
		public void Init(int x, int y, int[] lines, int objectId) {
			Init(x, y, lines, lines.Length, objectId);
		}
		public void Init(int x, int y, int[] lines, int count, int objectId) {
			int num = count;
			if (num < 8) {
				num = 8;
			}
			if (lines_ == null || lines_.Length < num) {
				lines_ = new int[num];
			}
			lineNum_ = (count / 4);
			for (int i = 0; i < lineNum_; i++) {
				int j = i * 4;
				if (lines[j] >= lines[(j + 2)] && (lines[j] != lines[(j + 2)] || lines[(j + 1)] <= lines[(j + 3)])) {
					lines_[j] = lines[(j + 2)];
					lines_[(j + 1)] = lines[(j + 3)];
					lines_[(j + 2)] = lines[j];
					lines_[(j + 3)] = lines[(j + 1)];
				}
				else {
					lines_[j] = lines[j];
					lines_[(j + 1)] = lines[(j + 1)];
					lines_[(j + 2)] = lines[(j + 2)];
					lines_[(j + 3)] = lines[(j + 3)];
				}
			}
			num = (lineNum_ * 2 * 2);
			for (int i = 0; i < num; i += 2) {
				lines_[i] += x;
				lines_[(i + 1)] += y;
			}
			objectId_ = objectId;
			depthMin_ = 0;
			depthMax_ = 0;
			depth_ = 0.0f;
			depthFix_ = false;
			if (refers_ == null) {
				refers_ = new int[0];
			}
			if (referRelation_ == null) {
				referRelation_ = new int[0];
			}
		}

		public void Setup() {
			if (lineNum_ <= 1) {
				if (lines_[0] == lines_[2]) {
					structType_ = STRUCT_VERTICAL;
				}
				else if (lines_[1] == lines_[3]) {
					structType_ = STRUCT_HORIZONTAL;
				}
				else {
					structType_ = STRUCT_LINE;
				}
			}
			else {
				if (lines_[1] < lines_[3] || lines_[7] < lines_[5]) {
					structType_ = STRUCT_CONVEX;
				}
				else {
					structType_ = STRUCT_CONCAVE;
				}
			}
			UpdateBoundingRect();
			UpdateDomain();
			UpdateTopViewInfo();
			referNum_ = 0;
			referDecides_ = 0;
			referValue_ = 0;
		}
		public void UpdateBoundingRect() {
			int num = lines_[0];
			int num2 = lines_[0];
			int num3 = lines_[1];
			int num4 = lines_[1];
			int num5 = (lineNum_ * 2 * 2);
			for (int i = 2; i < num5; i += 2) {
				if (lines_[i] < num) {
					num = lines_[i];
				}
				if (lines_[i] > num2) {
					num2 = lines_[i];
				}
				if (lines_[(i + 1)] < num3) {
					num3 = lines_[(i + 1)];
				}
				if (lines_[(i + 1)] > num4) {
					num4 = lines_[(i + 1)];
				}
			}
			boundX_ = num;
			boundY_ = num3;
			boundR_ = num2;
			boundB_ = num4;
			boundW_ = num2 - num + 1;
			boundH_ = num4 - num3 + 1;
		}
		public bool CheckContain(int x, int y) {
			return CheckContain(x, y, x + y * 2, y - x / 2);
		}
		public bool CheckContain(int x, int y, int tvX, int tvY) {
			if (boundB_ < y) {
				return false;
			}
			if (tvFit_) {
				for (int i = 0; i < domainNum_; i++) {
					int num = tvDomainsPoint_[i * 2];
					int num2 = tvDomainsPoint_[i * 2 + 1];
					if (tvX <= num && tvY <= num2) {
						return true;
					}
				}
				return false;
			}
			int num3 = 0;
			for (int i = 0; i < domainNum_; i++) {
				int num4 = DOMAIN_STRIDE * i;
				num3 = x * (domains_[(num4 + DOMAIN_Y)] - domains_[(num4 + DOMAIN_LEFT_Y)]) + domains_[(num4 + DOMAIN_X)] * (domains_[(num4 + DOMAIN_LEFT_Y)] - y) + domains_[(num4 + DOMAIN_LEFT_X)] * (y - domains_[(num4 + DOMAIN_Y)]);
				if (num3 >= 0) {
					num3 = x * (domains_[(num4 + DOMAIN_Y)] - domains_[(num4 + DOMAIN_RIGHT_Y)]) + domains_[(num4 + DOMAIN_X)] * (domains_[(num4 + DOMAIN_RIGHT_Y)] - y) + domains_[(num4 + DOMAIN_RIGHT_X)] * (y - domains_[(num4 + DOMAIN_Y)]);
					if (num3 <= 0) {
						return true;
					}
				}
			}
			return false;
		}
		public static int GetFrontObject(ZObjectExt object1, ZObjectExt object2) {
			if (object1.tvFit_ && object2.tvFit_) {
				bool flag = true;
				for (int i = 0; i < object2.domainNum_; i++)
				{
					bool found = false;
					for (int j = 0; j < object1.domainNum_; j++)
					{
						if (object2.tvDomainsPoint_[(i * 2)] < object1.tvDomainsPoint_[(j * 2)] && object2.tvDomainsPoint_[(i * 2 + 1)] < object1.tvDomainsPoint_[(j * 2 + 1)])
						{
							found = true;
							break;
						}
					}
					if (!found) {
						flag = false;
						break;
					}
				}
				if (flag) {
					return 1;
				}
				flag = true;
				for (int k = 0; k < object1.domainNum_; k++)
				{
					bool found = false;
					for (int l = 0; l < object2.domainNum_; l++)
					{
						if (object1.tvDomainsPoint_[k * 2] < object2.tvDomainsPoint_[l * 2] && object1.tvDomainsPoint_[k * 2 + 1] < object2.tvDomainsPoint_[l * 2 + 1])
						{
							found = true;
							break;
						}
					}
					if (!found) {
						flag = false;
						break;
					}
				}
				if (flag) {
					return 2;
				}
				bool flag2 = false;
				for (int k = 0; k < object1.domainNum_; k++)
				{
					if (object2.tvBoundX_ <= object1.tvDomainsPoint_[k * 2] && object2.tvBoundY_ <= object1.tvDomainsPoint_[k * 2 + 1])
					{
						flag2 = true;
						break;
					}
				}
				bool flag3 = false;
				for (int l = 0; l < object2.domainNum_; l++)
				{
					if (object1.tvBoundX_ <= object2.tvDomainsPoint_[l * 2] && object1.tvBoundY_ <= object2.tvDomainsPoint_[l * 2 + 1])
					{
						flag3 = true;
						break;
					}
				}
				if (flag2) {
					if (!flag3) {
						return 1;
					}
				}
				else {
					if (flag3) {
						return 2;
					}
					return -1;
				}
				if (object1.tvBoundX_ > object2.tvBoundX_ + object2.tvBoundW_ || object1.tvBoundY_ > object2.tvBoundY_ + object2.tvBoundH_ || object1.tvBoundX_ + object1.tvBoundW_ < object2.tvBoundX_ || object1.tvBoundY_ + object1.tvBoundH_ < object2.tvBoundY_) {
					return -1;
				}
			}
			else {
				int num = object1.CheckWrapOverlap(object2);
				if (num == 1) {
					return 1;
				}
				int num2 = object2.CheckWrapOverlap(object1);
				if (num2 == 1) {
					return 2;
				}
				bool flag4 = num == 0;
				bool flag5 = num2 == 0;
				if (flag4) {
					if (!flag5) {
						return 1;
					}
				}
				else {
					if (flag5) {
						return 2;
					}
					return -1;
				}
				if (object1.boundX_ > object2.boundX_ + object2.boundW_ || object1.boundY_ > object2.boundY_ + object2.boundH_ || object1.boundX_ + object1.boundW_ < object2.boundX_ || object1.boundY_ + object1.boundH_ < object2.boundY_) {
					return -1;
				}
			}
			int num3 = 0;
			int offset1 = 0;
			while (num3 < object1.lineNum_) {
				int k = 0;
				int l = 0;
				while (k < object2.lineNum_) {
					if (Util.CheckHitLinePlane(object1.lines_[offset1], object1.lines_[(offset1 + 1)], object1.lines_[(offset1 + 2)], object1.lines_[(offset1 + 3)], object2.lines_[l], object2.lines_[(l + 1)], object2.lines_[(l + 2)], object2.lines_[(l + 3)])) {
						float num4 = (float)(object1.lines_[(offset1 + 2)] - object1.lines_[offset1]);
						float num5 = (float)(object1.lines_[(offset1 + 3)] - object1.lines_[(offset1 + 1)]);
						float num6 = (float)(object2.lines_[(l + 2)] - object2.lines_[l]);
						float num7 = (float)(object2.lines_[(l + 3)] - object2.lines_[(l + 1)]);
						bool flag6 = num4 * num4 + num5 * num5 < num6 * num6 + num7 * num7;
						return ZObjectExt.GetFrontLine(object1.lines_[offset1], object1.lines_[(offset1 + 1)], object1.lines_[(offset1 + 2)], object1.lines_[(offset1 + 3)], object2.lines_[l], object2.lines_[(l + 1)], object2.lines_[(l + 2)], object2.lines_[(l + 3)], flag6);
					}
					k++;
					l += 4;
				}
				num3++;
				offset1 += 4;
			}
			int num8 = 0;
			int num9 = 0;
			while (num8 < object1.lineNum_) {
				float num10 = (float)object1.lines_[num9];
				float num11 = (float)object1.lines_[(num9 + 1)];
				float num12 = (float)object1.lines_[(num9 + 2)];
				float num13 = (float)object1.lines_[(num9 + 3)];
				float num14 = num12 - num10;
				float num15 = num13 - num11;
				float num16 = FastMath.Sqrt(num14 * num14 + num15 * num15);
				num14 /= num16 * 2f;
				num15 /= num16 * 2f;
				num10 -= num14;
				num11 -= num15;
				num12 += num14;
				num13 += num15;
				int m = 0;
				int num17 = 0;
				while (m < object2.lineNum_) {
					float num18 = object2.lines_[num17];
					float num19 = object2.lines_[(num17 + 1)];
					float num20 = object2.lines_[(num17 + 2)];
					float num21 = object2.lines_[(num17 + 3)];
					num14 = num20 - num18;
					num15 = num21 - num19;
					num16 = FastMath.Sqrt(num14 * num14 + num15 * num15);
					num14 /= num16 * 2f;
					num15 /= num16 * 2f;
					num18 -= num14;
					num19 -= num15;
					num20 += num14;
					num21 += num15;
					if (Util.CheckHitLinePlane(num10, num11, num12, num13, num18, num19, num20, num21)) {
						float num4 = (float)(object1.lines_[(num9 + 2)] - object1.lines_[num9]);
						float num5 = (float)(object1.lines_[(num9 + 3)] - object1.lines_[(num9 + 1)]);
						float num6 = (float)(object2.lines_[(num17 + 2)] - object2.lines_[num17]);
						float num7 = (float)(object2.lines_[(num17 + 3)] - object2.lines_[(num17 + 1)]);
						bool flag6 = num4 * num4 + num5 * num5 < num6 * num6 + num7 * num7;
						return ZObjectExt.GetFrontLine(object1.lines_[num9], object1.lines_[(num9 + 1)], object1.lines_[(num9 + 2)], object1.lines_[(num9 + 3)], object2.lines_[num17], object2.lines_[(num17 + 1)], object2.lines_[(num17 + 2)], object2.lines_[(num17 + 3)], flag6);
					}
					m++;
					num17 += 4;
				}
				num8++;
				num9 += 4;
			}
			return -1;
		}
		public bool CheckWrapTopView(ZObjectExt obj) {
			for (int i = 0; i < obj.domainNum_; i++) {
				int num = obj.tvDomainsPoint_[i * 2];
				int num2 = obj.tvDomainsPoint_[i * 2 + 1];
				bool found = false;
				for (int j = 0; j < domainNum_; j++) {
					int num3 = tvDomainsPoint_[j * 2];
					int num4 = tvDomainsPoint_[j * 2 + 1];
					if (num < num3 && num2 < num4) {
						found = true;
						break;
					}
				}
				if (!found) {
					return false;
				}
			}
			return true;
		}
		public bool CheckOverlapTopView(ZObjectExt obj) {
			for (int i = 0; i < domainNum_; i++) {
				int num = tvDomainsPoint_[i * 2];
				int num2 = tvDomainsPoint_[i * 2 + 1];
				if (obj.tvBoundX_ <= num && obj.tvBoundY_ <= num2) {
					return true;
				}
			}
			return false;
		}
		public int CheckWrapOverlap(ZObjectExt obj) {
			int num = 0;
			for (int i = 0; i < obj.lineNum_ + 1; i++) {
				int num2 = (i + i / 2) * 2;
				int num3 = obj.lines_[num2];
				int num4 = obj.lines_[num2 + 1];
				bool flag = false;
				for (int j = 0; j < domainNum_; j++) {
					int num5 = DOMAIN_STRIDE * j;
					int num6 = num3 * (domains_[num5 + DOMAIN_Y] - domains_[num5 + DOMAIN_LEFT_Y]) + domains_[num5 + DOMAIN_X] * (domains_[num5 + DOMAIN_LEFT_Y] - num4) + domains_[num5 + DOMAIN_LEFT_X] * (num4 - domains_[num5 + DOMAIN_Y]);
					if (num6 >= 0) {
						num6 = num3 * (domains_[num5 + DOMAIN_Y] - domains_[num5 + DOMAIN_RIGHT_Y]) + domains_[num5 + DOMAIN_X] * (domains_[num5 + DOMAIN_RIGHT_Y] - num4) + domains_[num5 + DOMAIN_RIGHT_X] * (num4 - domains_[num5 + DOMAIN_Y]);
						if (num6 <= 0) {
							flag = true;
							break;
						}
					}
				}
				if (flag) {
					num++;
				}
				else {
					if (num > 0) {
						break;
					}
				}
			}
			if (obj.lineNum_ + 1 == num) {
				return 1;
			}
			if (num > 0) {
				return 0;
			}
			int num7 = obj.lineNum_ * 2 * 2;
			int k = 0;
			while (k < num7) {
				for (int j = 0; j < domainNum_; j++) {
					int num8 = DOMAIN_STRIDE * j;
					bool flag2 = CheckHitLineSegment(domains_[num8 + DOMAIN_X], domains_[num8 + DOMAIN_Y], domains_[num8 + DOMAIN_LEFT_X], domains_[num8 + DOMAIN_LEFT_Y], obj.lines_[k], obj.lines_[(k + 1)], obj.lines_[(k + 2)], obj.lines_[(k + 3)]);
					if (flag2) {
						return 0;
					}
					flag2 = CheckHitLineSegment(domains_[num8 + DOMAIN_X], domains_[num8 + DOMAIN_Y], domains_[num8 + DOMAIN_RIGHT_X], domains_[num8 + DOMAIN_RIGHT_Y], obj.lines_[k], obj.lines_[(k + 1)], obj.lines_[(k + 2)], obj.lines_[(k + 3)]);
					if (flag2) {
						return 0;
					}
				}
				k += 4;
			}
			return -1;
		}
		private static bool CheckHitLineSegment(int vec1x, int vec1y, int vec2x, int vec2y, int seg1x, int seg1y, int seg2x, int seg2y) {
			int num = seg1x * (vec1y - vec2y) + vec1x * (vec2y - seg1y) + vec2x * (seg1y - vec1y);
			int num2 = seg2x * (vec1y - vec2y) + vec1x * (vec2y - seg2y) + vec2x * (seg2y - vec1y);
			if (num != 0 && (long)num * num2 > 0) {
				return false;
			}
			num = vec1x * (seg1y - seg2y) + seg1x * (seg2y - vec1y) + seg2x * (vec1y - seg1y);
			return num >= 0;
		}
		public static int GetFrontLine(int ax1, int ay1, int ax2, int ay2, int bx1, int by1, int bx2, int by2, bool priority) {
			int num = ax2 - ax1;
			int num2 = ay2 - ay1;
			int num3 = bx2 - bx1;
			int num4 = by2 - by1;
			if (priority) {
				int num5 = ax1 + num / 2;
				int num6 = ay1 + num2 / 2;
				int num7 = num5 * (by1 - by2) + bx1 * (by2 - num6) + bx2 * (num6 - by1);
				bool flag;
				if (num7 == 0) {
					if (ay1 > ay2)
						flag = (ay1 >= by1 && !(ay1 < by2));
					else
						flag = (ay2 >= by1 && !(ay2 < by2));
				}
				else {
					flag = (num7 > 0);
				}
				return flag ? 1 : 2;
			}
			int num8 = bx1 + num3 / 2;
			int num9 = by1 + num4 / 2;
			int num10 = num8 * (ay1 - ay2) + ax1 * (ay2 - num9) + ax2 * (num9 - ay1);
			bool flag2;
			if (num10 == 0) {
				if (by1 > by2)
					flag2 = (by1 >= ay1 && !(by1 < ay2));
				else
					flag2 = (by2 >= ay1 && !(by2 < ay2));
			}
			else {
				flag2 = (num10 > 0);
			}
			return flag2 ? 2 : 1;
		}
		
		public void UpdateDomain() {
			if (domains_ == null) {
				domains_ = new int[DOMAIN_END * 2];
			}
			switch (structType_) {
				case STRUCT_LINE:
				domainNum_ = 1;
				if (lines_[1] < lines_[3]) {
					domains_[DOMAIN_X] = lines_[2];
					domains_[DOMAIN_Y] = lines_[3];
					domains_[DOMAIN_LEFT_X] = lines_[0];
					domains_[DOMAIN_LEFT_Y] = lines_[1];
					domains_[DOMAIN_RIGHT_X] = domains_[DOMAIN_X] - (domains_[DOMAIN_LEFT_Y] - domains_[DOMAIN_Y]) * 2;
					domains_[DOMAIN_RIGHT_Y] = domains_[DOMAIN_Y] + (domains_[DOMAIN_LEFT_X] - domains_[DOMAIN_X]) / 2;
				}
				else {
					domains_[DOMAIN_X] = lines_[0];
					domains_[DOMAIN_Y] = lines_[1];
					domains_[DOMAIN_RIGHT_X] = lines_[2];
					domains_[DOMAIN_RIGHT_Y] = lines_[3];
					domains_[DOMAIN_LEFT_X] = domains_[DOMAIN_X] + (domains_[DOMAIN_RIGHT_Y] - domains_[DOMAIN_Y]) * 2;
					domains_[DOMAIN_LEFT_Y] = domains_[DOMAIN_Y] - (domains_[DOMAIN_RIGHT_X] - domains_[DOMAIN_X]) / 2;
				}
				break;
				case STRUCT_CONVEX:
				domainNum_ = 1;
				domains_[DOMAIN_X] = lines_[2];
				domains_[DOMAIN_Y] = lines_[3];
				domains_[DOMAIN_LEFT_X] = lines_[0];
				domains_[DOMAIN_LEFT_Y] = lines_[1];
				domains_[DOMAIN_RIGHT_X] = lines_[6];
				domains_[DOMAIN_RIGHT_Y] = lines_[7];
				break;
				case STRUCT_CONCAVE:
				domainNum_ = 2;
				domains_[DOMAIN_X] = lines_[0];
				domains_[DOMAIN_Y] = lines_[1];
				domains_[DOMAIN_RIGHT_X] = lines_[2];
				domains_[DOMAIN_RIGHT_Y] = lines_[3];
				domains_[DOMAIN_LEFT_X] = domains_[DOMAIN_X] + (domains_[DOMAIN_RIGHT_Y] - domains_[DOMAIN_Y]) * 2;
				domains_[DOMAIN_LEFT_Y] = domains_[DOMAIN_Y] - (domains_[DOMAIN_RIGHT_X] - domains_[DOMAIN_X]) / 2;
				domains_[DOMAIN_2X] = lines_[6];
				domains_[DOMAIN_2Y] = lines_[7];
				domains_[DOMAIN_LEFT_2X] = lines_[4];
				domains_[DOMAIN_LEFT_2Y] = lines_[5];
				domains_[DOMAIN_RIGHT_2X] = domains_[DOMAIN_2X] - (domains_[DOMAIN_LEFT_2Y] - domains_[DOMAIN_2Y]) * 2;
				domains_[DOMAIN_RIGHT_2Y] = domains_[DOMAIN_2Y] + (domains_[DOMAIN_LEFT_2X] - domains_[DOMAIN_2X]) / 2;
				break;
				case STRUCT_VERTICAL:
				domainNum_ = 0;
				break;
				case STRUCT_HORIZONTAL:
				domainNum_ = 1;
				domains_[DOMAIN_X] = lines_[0];
				domains_[DOMAIN_Y] = lines_[1];
				domains_[DOMAIN_RIGHT_X] = lines_[2];
				domains_[DOMAIN_RIGHT_Y] = lines_[3];
				domains_[DOMAIN_LEFT_X] = domains_[DOMAIN_X] - 1;	// 左の辺は線をそのまま左へ: 線より上 (奥) が領域 (int.MaxValue の点では外積が桁あふれする)
				domains_[DOMAIN_LEFT_Y] = domains_[DOMAIN_Y];
				break;
			}
		}
		public void UpdateTopViewInfo() {
			tvFit_ = true;
			int num = int.MaxValue;
			int num2 = int.MinValue;
			int num3 = int.MaxValue;
			int num4 = int.MinValue;
			int num5 = lineNum_ * 2 * 2;
			for (int i = 0; i < num5; i += 4) {
				int num6 = lines_[i] + lines_[i + 1] * 2;
				int num7 = lines_[i + 1] - lines_[i] / 2;
				int num8 = lines_[i + 2] + lines_[i + 3] * 2;
				int num9 = lines_[i + 3] - lines_[i + 2] / 2;
				if (tvFit_ && JMath.Abs(num8 - num6) > 1 && JMath.Abs(num9 - num7) > 1) {
					tvFit_ = false;
				}
				if (num6 < num) {
					num = num6;
				}
				if (num6 > num2) {
					num2 = num6;
				}
				if (num8 < num) {
					num = num8;
				}
				if (num8 > num2) {
					num2 = num8;
				}
				if (num7 < num3) {
					num3 = num7;
				}
				if (num7 > num4) {
					num4 = num7;
				}
				if (num9 < num3) {
					num3 = num9;
				}
				if (num9 > num4) {
					num4 = num9;
				}
			}
			tvBoundX_ = num;
			tvBoundY_ = num3;
			tvBoundW_ = num2 - num + 1;
			tvBoundH_ = num4 - num3 + 1;
			if (tvDomainsPoint_ == null) {
				tvDomainsPoint_ = new int[4];
			}
			if (tvFit_) {
				for (int j = 0; j < domainNum_; j++) {
					int num10 = domains_[j * DOMAIN_STRIDE + DOMAIN_X];
					int num11 = domains_[j * DOMAIN_STRIDE + DOMAIN_Y];
					tvDomainsPoint_[j * 2] = num10 + num11 * 2;
					tvDomainsPoint_[j * 2 + 1] = num11 - num10 / 2;
				}
			}
		}
	}
}
